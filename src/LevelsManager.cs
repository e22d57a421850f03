using UnityEngine;

/// <summary>
/// The chosen level, game type and challenge, the table of levels, and each level's unlock flag
/// and medals (0 to 3 per level, game type and challenge), kept through PPEnc.
/// </summary>
public static class LevelsManager
{
	public static GAME_TYPE gameType = GAME_TYPE.RACE;
	public static int gameNb = 0;

	static int levelNb = 0;

	// One entry a level, in map order; the first level is free.
	static readonly string[] levelNames = { "Green Hills", "Rocky Canyon", "Snow Peak" };
	static readonly string[] sceneNames = { "Level1", "Level2", "Level3" };
	static readonly int[] levelPrices = { 0, 500, 1500 };

	public static int getLevelNb()
	{
		return levelNb;
	}

	public static void setLevelNumber(int _nb)
	{
		levelNb = _nb;
	}

	public static string getLevelName(int _level)
	{
		return levelNames[_level];
	}

	public static int getLevelPrice(int _level)
	{
		return levelPrices[_level];
	}

	public static bool isLevUnlocked(int _level)
	{
		return levelPrices[_level] == 0 || PPEnc.getSPPI(9000 + _level, 0) == 1;
	}

	public static void unlockLev(int _level)
	{
		PPEnc.setSPPI(9000 + _level, 1);
	}

	public static int getMedal(int _level, GAME_TYPE _type, int _nb)
	{
		return PPEnc.getSPPI(medalSlot(_level, _type, _nb), 0);
	}

	public static void setMedal(int _level, GAME_TYPE _type, int _nb, int _medal)
	{
		PPEnc.setSPPI(medalSlot(_level, _type, _nb), _medal);
	}

	/// <summary>
	/// The table index of the loaded scene, or -1 when it is not a level.
	/// </summary>
	public static int getLevelValueByLoadedLevel()
	{
		return System.Array.IndexOf(sceneNames, Application.loadedLevelName);
	}

	static int medalSlot(int _level, GAME_TYPE _type, int _nb)
	{
		return 10000 + _level * 1000 + (int)_type * 100 + _nb;
	}
}

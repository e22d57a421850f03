/// <summary>
/// The rider's skill levels, 0 to 5, kept through PPEnc (0 when never set), and the values they map
/// to. At level 0 the mappings give the game's defaults.
/// </summary>
public static class SkillsManager
{
	public enum SKILL_TYPE
	{
		MAX_SPEED,
		AGILITY,
		BACK_AGILITY,
		ENDURANCE
	}

	public static int getSKillValue(SKILL_TYPE _type)
	{
		return PPEnc.getSPPI(8000 + (int)_type, 0);
	}

	/// <summary>
	/// 13 at level 0, up to 16 at level 5.
	/// </summary>
	public static float getMaxSpeedMapping()
	{
		return 13f + getSKillValue(SKILL_TYPE.MAX_SPEED) * 0.6f;
	}

	/// <summary>
	/// Figure speed factor: 1 at level 0, up to 1.5 at level 5.
	/// </summary>
	public static float getAgilityMapping()
	{
		return 1f + getSKillValue(SKILL_TYPE.AGILITY) * 0.1f;
	}

	public static float getBackAgilityMapping()
	{
		return 1f + getSKillValue(SKILL_TYPE.BACK_AGILITY) * 0.1f;
	}
}

/*
 * Tags a pilot skin object with its PILOT_SKIN value and texture, and keeps each skin's unlock
 * state through PPEnc. Each skin uses key 290 plus its enum value, and it counts as unlocked only
 * when that key reads 1, which setUnlocked writes. The two "all" checks test all seven values.
 */
using UnityEngine;

public class PilotSkins : MonoBehaviour
{
	public enum PILOT_SKIN
	{
		CANADIAN = 0,
		BLACK = 1,
		PURPLE = 2,
		DISCO = 3,
		JAMAICAN = 4,
		AMERICAN = 5,
		BROWN = 6
	}

	public PILOT_SKIN pilotSkin = PILOT_SKIN.CANADIAN;
	public Texture pilotTexture;
	
	public void disableGO()
	{
		gameObject.SetActive(false);
	}
	public void enableGO()
	{
		gameObject.SetActive(true);
	}

	public static bool isUnlocked(PILOT_SKIN _ps)
	{
		// 170+120 is 290, so DISCO adds 3 and gives key 293. A value with no matching case keeps
		// 290.
		int i = 170+120;
		switch(_ps)
		{
			case PILOT_SKIN.CANADIAN:
				i += 0;
				break;
			case PILOT_SKIN.BLACK:
				i += 1;
				break;
			case PILOT_SKIN.PURPLE:
				i += 2;
				break;
			case PILOT_SKIN.DISCO:
				i += 3;
				break;
			case PILOT_SKIN.JAMAICAN:
				i += 4;
				break;
			case PILOT_SKIN.AMERICAN:
				i += 5;
				break;
			case PILOT_SKIN.BROWN:
				i += 6;
				break;
		}
		if(PPEnc.getSPPI(i,0) == 1)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Uses the same key mapping as isUnlocked. Both switches must stay in step, or writes and
	/// reads use different keys.
	/// </summary>
	public static void setUnlocked(PILOT_SKIN _ps)
	{
		int i = 170+120;
		switch(_ps)
		{
			case PILOT_SKIN.CANADIAN:
				i += 0;
				break;
			case PILOT_SKIN.BLACK:
				i += 1;
				break;
			case PILOT_SKIN.PURPLE:
				i += 2;
				break;
			case PILOT_SKIN.DISCO:
				i += 3;
				break;
			case PILOT_SKIN.JAMAICAN:
				i += 4;
				break;
			case PILOT_SKIN.AMERICAN:
				i += 5;
				break;
			case PILOT_SKIN.BROWN:
				i += 6;
				break;
		}
		PPEnc.setSPPI(i,1);
	}

	public static bool isAllSkinUnlocked()
	{
		return 	isUnlocked(PILOT_SKIN.CANADIAN) &&
				isUnlocked(PILOT_SKIN.BLACK) &&
				isUnlocked(PILOT_SKIN.PURPLE) &&
				isUnlocked(PILOT_SKIN.DISCO) &&
				isUnlocked(PILOT_SKIN.JAMAICAN) &&
				isUnlocked(PILOT_SKIN.AMERICAN) &&
				isUnlocked(PILOT_SKIN.BROWN);
	}
	/// <summary>
	/// This is not the negation of isAllSkinUnlocked: with some skins unlocked and others locked,
	/// both return false.
	/// </summary>
	public static bool isAllSkinLocked()
	{
		return 	!isUnlocked(PILOT_SKIN.CANADIAN) &&
				!isUnlocked(PILOT_SKIN.BLACK) &&
				!isUnlocked(PILOT_SKIN.PURPLE) &&
				!isUnlocked(PILOT_SKIN.DISCO) &&
				!isUnlocked(PILOT_SKIN.JAMAICAN) &&
				!isUnlocked(PILOT_SKIN.AMERICAN) &&
				!isUnlocked(PILOT_SKIN.BROWN);
	}
}

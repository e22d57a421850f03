/*
 * Tags a wheel skin object with its WHEEL_SKIN value and texture, and keeps unlock state through
 * PPEnc under key 765 plus the enum value; for example, WHITE uses 767. A skin is unlocked only
 * when its key reads 1, which setUnlocked writes. The all-locked and all-unlocked checks cover the
 * three values.
 */
using UnityEngine;

public class WheelSkin : MonoBehaviour
{
	public enum WHEEL_SKIN
	{
		BLACK = 0,
		YELLOW = 1,
		WHITE = 2
	}

	public WHEEL_SKIN wheelSkin = WHEEL_SKIN.BLACK;
	public Texture wheelTexture;
	
	public void disableGO()
	{
		gameObject.SetActive(false);
	}
	public void enableGO()
	{
		gameObject.SetActive(true);
	}

	public static bool isUnlocked(WHEEL_SKIN _ws)
	{
		int i = 765;
		switch(_ws)
		{
		case WHEEL_SKIN.BLACK:
			i += 0;
			break;
		case WHEEL_SKIN.YELLOW:
			i += 1;
			break;
		case WHEEL_SKIN.WHITE:
			i += 2;
			break;
		}
		if(PPEnc.getSPPI(i,0) == 1)
		{
			return true;
		}
		return false;
	}
	public static void setUnlocked(WHEEL_SKIN _ws)
	{
		int i = 765;
		switch(_ws)
		{
		case WHEEL_SKIN.BLACK:
			i += 0;
			break;
		case WHEEL_SKIN.YELLOW:
			i += 1;
			break;
		case WHEEL_SKIN.WHITE:
			i += 2;
			break;
		}
		PPEnc.setSPPI(i,1);
	}
	
	public static bool isAllSkinUnlocked()
	{
		return 	isUnlocked(WHEEL_SKIN.BLACK) &&
				isUnlocked(WHEEL_SKIN.YELLOW) &&
				isUnlocked(WHEEL_SKIN.WHITE);
	}
	public static bool isAllSkinLocked()
	{
		return 	!isUnlocked(WHEEL_SKIN.BLACK) &&
				!isUnlocked(WHEEL_SKIN.YELLOW) &&
				!isUnlocked(WHEEL_SKIN.WHITE);
	}
}

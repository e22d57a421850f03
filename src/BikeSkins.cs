/*
 * Holds one bike skin's identity and textures, with calls to show or hide its object. Its statics
 * keep each skin's unlock flag through PPEnc, one slot per enum value.
 */
using UnityEngine;

public class BikeSkins : MonoBehaviour
{
	public enum BIKE_SKIN
	{
		RED = 0,
		BLUE = 1,
		GREEN = 2
	}

	public BIKE_SKIN bikeSkin = BIKE_SKIN.RED;
	public Texture bikeFrameTexture;
	public Texture bikeBackTexture;

	public void disableGO()
	{
		gameObject.SetActive(false);
	}
	public void enableGO()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Flags sit in slots 775 to 777 by enum value; a stored 1 means unlocked.
	/// </summary>
	public static bool isUnlocked(BIKE_SKIN _bs)
	{
		// With no stored flag, the default 0 reads as locked.
		return PPEnc.getSPPI(775 + (int)_bs, 0) == 1;
	}

	public static void setUnlocked(BIKE_SKIN _bs)
	{
		PPEnc.setSPPI(775 + (int)_bs, 1);
	}

	public static bool isAllSkinUnlocked()
	{
		return 	isUnlocked(BIKE_SKIN.RED) &&
				isUnlocked(BIKE_SKIN.BLUE) &&
				isUnlocked(BIKE_SKIN.GREEN);
	}
	/// <summary>
	/// The shop gives the chosen skin free while this holds.
	/// </summary>
	public static bool isAllSkinLocked()
	{
		return 	!isUnlocked(BIKE_SKIN.RED) &&
				!isUnlocked(BIKE_SKIN.BLUE) &&
				!isUnlocked(BIKE_SKIN.GREEN);
	}
}

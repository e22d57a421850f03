using UnityEngine;

/// <summary>
/// Keeps ints in PlayerPrefs under a key made from a slot number. The stored form is masked with
/// the slot, so the saved money and unlocks do not show as plain numbers.
/// </summary>
public static class PPEnc
{
	static string key(int slot)
	{
		return "pp" + (slot * 7 + 13).ToString("x");
	}

	static int mask(int slot)
	{
		return unchecked(slot * 40503 + 0x5bd1e995);
	}

	public static int getSPPI(int slot, int defaultValue)
	{
		if(!PlayerPrefs.HasKey(key(slot)))
		{
			return defaultValue;
		}
		return PlayerPrefs.GetInt(key(slot)) ^ mask(slot);
	}

	public static void setSPPI(int slot, int value)
	{
		PlayerPrefs.SetInt(key(slot), value ^ mask(slot));
		PlayerPrefs.Save();
	}
}

/// <summary>
/// Ads state: off only when the stored flag says so.
/// </summary>
public static class AMan
{
	public static bool isADisabled()
	{
		return PPEnc.getSPPI(444, 0) == 1;
	}

	/// <summary>Turns ads off for good: stores the flag that isADisabled reads.</summary>
	public static void setADisabled()
	{
		PPEnc.setSPPI(444, 1);
	}
}

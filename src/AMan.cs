/// <summary>
/// Ads state: off only when the stored flag says so.
/// </summary>
public static class AMan
{
	public static bool isADisabled()
	{
		return PPEnc.getSPPI(444, 0) == 1;
	}
}

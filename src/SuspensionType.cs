/// <summary>
/// Tells apart the front and the back suspension, numbered from zero.
/// </summary>
public enum SuspensionType
{
	FRONT = 0,
	BACK
}

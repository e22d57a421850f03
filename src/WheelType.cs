/// <summary>
/// Tells apart the front and the back wheel, numbered from zero.
/// </summary>
public enum WheelType
{
	FRONT = 0,
	BACK
}

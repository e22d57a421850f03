/// <summary>
/// The kind of challenge in play.
/// </summary>
public enum GAME_TYPE
{
	RACE,
	PUMP_AND_TRACK,
	FREESTYLE_POINTS,
	FREESTYLE_TRICKS,
	COLLECT_BIKE_LETTERS
}

/// <summary>
/// Values are set out of order: TODAY is 0, WEEK 1 and ALL_TIME 2.
/// </summary>
public enum GK_TimeSpan
{
	WEEK = 1,
	ALL_TIME,
	TODAY = 0
}

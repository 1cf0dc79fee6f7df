/// <summary>
/// Modes numbered from Time at 1 to CountdownTimer at 4, so none is 0.
/// </summary>
public enum IOSDateTimePickerMode
{
	Time = 1,
	Date,
	DateAndTime,
	CountdownTimer
}

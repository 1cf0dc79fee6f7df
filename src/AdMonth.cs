/// <summary>
/// Twelve months in calendar order from zero, so JANUARY is 0 and DECEMBER 11.
/// </summary>
public enum AdMonth
{
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
}

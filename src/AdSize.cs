/// <summary>
/// Five size choices numbered 0 to 4, with BANNER as the default.
/// </summary>
public enum AdSize
{
	BANNER,
	IAB_MRECT,
	IAB_BANNER,
	IAB_LEADERBOARD,
	SMART_BANNER
}

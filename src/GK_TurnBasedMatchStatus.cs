/// <summary>
/// Four match statuses numbered 0 to 3, with Unknown as the default.
/// </summary>
public enum GK_TurnBasedMatchStatus
{
	Unknown,
	Open,
	Ended,
	Matching
}

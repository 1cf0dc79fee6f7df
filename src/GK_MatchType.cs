/// <summary>
/// Two match kinds: TurnBased at zero, RealTime at one.
/// </summary>
public enum GK_MatchType
{
	TurnBased,
	RealTime
}

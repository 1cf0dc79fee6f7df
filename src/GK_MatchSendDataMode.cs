/// <summary>
/// Two send modes; RELIABLE is zero and therefore the default.
/// </summary>
public enum GK_MatchSendDataMode
{
	RELIABLE,
	UNRELIABLE
}

/// <summary>
/// Six invite response values numbered 0 to 5, with Accepted first.
/// </summary>
public enum GK_InviteRecipientResponse
{
	Accepted,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}

/// <summary>
/// Connection states with Unknown at zero, the value of an unset field.
/// </summary>
public enum GK_PlayerConnectionState
{
	Unknown,
	Connected,
	Disconnected
}

/// <summary>
/// Horizontal placement choices; CENTER_HORIZONTAL is zero and therefore the default value.
/// </summary>
public enum AdHorizontalPosition
{
	CENTER_HORIZONTAL,
	LEFT,
	RIGHT
}

/// <summary>
/// Vertical placement choices; CENTER_VERTICAL is zero and therefore the default value.
/// </summary>
public enum AdVerticalPosition
{
	CENTER_VERTICAL,
	TOP,
	BOTTOM
}

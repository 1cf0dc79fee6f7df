/// <summary>
/// Two gravity values: TOP at zero, BOTTOM at one.
/// </summary>
public enum iAdGravity
{
	TOP,
	BOTTOM
}

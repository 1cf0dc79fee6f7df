/// <summary>
/// Two orientation values; HORIZONTAL is zero and therefore the default.
/// </summary>
public enum AdOrientation
{
	HORIZONTAL,
	VERTICAL
}

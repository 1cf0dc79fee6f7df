/// <summary>
/// Two style values: DARK at zero is the default, LIGHT is one.
/// </summary>
public enum AdMockupStyle
{
	DARK,
	LIGHT
}

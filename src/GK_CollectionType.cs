/// <summary>
/// Two collection scopes: FRIENDS at zero, GLOBAL at one.
/// </summary>
public enum GK_CollectionType
{
	FRIENDS,
	GLOBAL
}

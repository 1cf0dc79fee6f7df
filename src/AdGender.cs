/// <summary>
/// Three gender values; UNKNOWN is zero, so an unset field holds UNKNOWN.
/// </summary>
public enum AdGender
{
	UNKNOWN,
	MALE,
	FEMALE
}

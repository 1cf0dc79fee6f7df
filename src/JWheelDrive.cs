/// <summary>
/// Three drive choices: Front at 0, Back at 1, All at 2.
/// </summary>
public enum JWheelDrive
{
	Front,
	Back,
	All
}

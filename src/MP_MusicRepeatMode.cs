/// <summary>
/// Four repeat modes, 0 to 3; Default at zero is separate from None at one.
/// </summary>
public enum MP_MusicRepeatMode
{
	Default,
	None,
	One,
	All
}

/// <summary>
/// Four shuffle modes, 0 to 3; Default is zero and Off is one.
/// </summary>
public enum MP_MusicShuffleMode
{
	Default,
	Off,
	Songs,
	Albums
}

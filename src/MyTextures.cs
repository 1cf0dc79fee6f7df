/// <summary>
/// Four texture identifiers numbered 0 to 3, with play first.
/// </summary>
public enum MyTextures
{
	play,
	t_share,
	f_share,
	b_share
}

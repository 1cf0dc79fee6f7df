/// <summary>
/// Four unit kinds numbered 0 to 3, with Spoon as the default.
/// </summary>
public enum IngredientUnit
{
	Spoon,
	Cup,
	Bowl,
	Piece
}

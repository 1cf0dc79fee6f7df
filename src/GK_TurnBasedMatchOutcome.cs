/// <summary>
/// Ten outcome values numbered 0 to 9, from None to Fourth.
/// </summary>
public enum GK_TurnBasedMatchOutcome
{
	None,
	Quit,
	Won,
	Lost,
	Tied,
	TimeExpired,
	First,
	Second,
	Third,
	Fourth
}

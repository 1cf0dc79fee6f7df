/// <summary>
/// Five dialog outcomes numbered 0 to 4, from YES to DECLINED.
/// </summary>
public enum IOSDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}

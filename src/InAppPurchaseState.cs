/// <summary>
/// Four purchase states numbered 0 to 3, with Purchased at zero as the default.
/// </summary>
public enum InAppPurchaseState
{
	Purchased,
	Failed,
	Deferred,
	Restored
}

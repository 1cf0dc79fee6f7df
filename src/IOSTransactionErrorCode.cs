/// <summary>
/// Nine codes numbered 0 to 8; zero is SKErrorUnknown, and SKErrorNone comes last at 8.
/// </summary>
public enum IOSTransactionErrorCode
{
	SKErrorUnknown,
	SKErrorClientInvalid,
	SKErrorPaymentCancelled,
	SKErrorPaymentInvalid,
	SKErrorPaymentNotAllowed,
	SKErrorStoreProductNotAvailable,
	SKErrorPaymentNoPurchasesToRestore,
	SKErrorPaymentServiceNotInitialized,
	SKErrorNone
}

// Stand-in for Unity IAP's InitializationFailureReason (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }
}

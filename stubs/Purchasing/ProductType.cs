// Stand-in for Unity IAP's ProductType (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}

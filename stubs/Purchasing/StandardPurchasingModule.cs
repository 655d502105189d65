// Stand-in for Unity IAP's StandardPurchasingModule (UnityEngine.Purchasing): the platform store module.
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }
}

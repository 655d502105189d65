// Stand-in for Unity IAP's IExtensionProvider (UnityEngine.Purchasing): store-specific extensions.
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }
}

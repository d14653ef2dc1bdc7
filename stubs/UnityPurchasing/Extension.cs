// Stand-in for Unity IAP (UnityEngine.Purchasing.Extension): the provider of store-specific extensions.
namespace UnityEngine.Purchasing.Extension
{
    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }
}

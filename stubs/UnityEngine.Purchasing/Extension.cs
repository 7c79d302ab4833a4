// Stand-in for Unity IAP's UnityEngine.Purchasing.Extension: the module interface a purchasing
// module answers to.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

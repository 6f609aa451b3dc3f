// Stand-in for Unity IAP (UnityEngine.Purchasing). The game's scripts only name the namespace; the
// billing service behind it is not rebuilt.
namespace UnityEngine.Purchasing
{
    public class Product { }
}

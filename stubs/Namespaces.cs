// Stand-ins for the DOTween and Unity IAP packages, which src/ names only in `using` lines. A
// namespace needs one public type to be seen from another assembly; these have no members.
namespace DG.Tweening { public static class DOTween { } }
namespace UnityEngine.Purchasing { public static class UnityPurchasing { } }

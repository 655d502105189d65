// Stand-in for Unity IAP's IAppleExtensions (UnityEngine.Purchasing): the restore extension.
using System;

namespace UnityEngine.Purchasing
{
    public interface IAppleExtensions
    {
        /// <summary>
        /// Restores earlier purchases through ProcessPurchase, then calls back whether the restore ran.
        /// </summary>
        void RestoreTransactions(Action<bool> callback);
    }
}

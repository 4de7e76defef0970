// Stand-in for the app store's billing (UnityEngine.Purchasing): every purchase is answered unpaid.
// Only a test's own call sets answerPaid.
using System;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        /// <summary>Set by tests only; otherwise the store never reports a payment.</summary>
        public static bool answerPaid;

        public static void InitiatePurchase(string productId, Action<string, bool> onResult)
        {
            Debug.Log("[billing] " + productId + ": " + (answerPaid ? "paid" : "not paid"));
            onResult(productId, answerPaid);
        }
    }
}

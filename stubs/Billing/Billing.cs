// Stand-in for the store billing the game buys through: no store here, so every product answers unpaid.
// MarkBought is for tests only; no game code calls it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Billing
    {
        static readonly HashSet<string> bought = new HashSet<string>();

        public static bool IsBought(string productId) => bought.Contains(productId);

        /// <summary>Completes at once: true only for a product a test marked bought.</summary>
        public static void Purchase(string productId, Action<bool> onDone) => onDone?.Invoke(IsBought(productId));

        public static void MarkBought(string productId) { if (productId != null) bought.Add(productId); }

        internal static void HostReset() => bought.Clear();
    }
}

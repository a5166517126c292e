// Stand-in for Unity Analytics (UnityEngine.Analytics): a transaction is written to the log.
namespace UnityEngine.Analytics {

	public static class Analytics {

		public static void Transaction (string productId, decimal amount, string currency, string receiptPurchaseData, string signature) {
			Debug.Log ("Analytics: transaction " + productId + " " + amount + " " + currency + " receipt " + receiptPurchaseData + " transaction " + signature);
		}
	}
}

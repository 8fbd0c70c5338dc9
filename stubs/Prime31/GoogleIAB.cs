// Stand-in for Prime31's Google Play billing plug-in. There is no store here: each request is
// recorded and nothing is ever bought. A paid purchase would reach the game as PlayerPrefs
// "ProductID"; only a test writes it.
using System.Collections.Generic;

namespace Prime31 {

	public static class GoogleIAB {
		public static readonly List<string> requests = new List<string> ();

		public static void init (string publicKey) {
			requests.Add ("init");
		}

		public static void consumeProducts (string[] skus) {
			requests.Add ("consume " + string.Join (",", skus));
		}

		public static void queryInventory (string[] skus) {
			requests.Add ("query " + string.Join (",", skus));
		}

		public static void purchaseProduct (string sku, string developerPayload) {
			requests.Add ("purchase " + sku);
		}
	}

	public static class GoogleIABEventListener {
		// The store's "already owned" answer.
		public static bool isTransactionAlreadyDone;
	}
}

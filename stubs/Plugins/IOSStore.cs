// Stand-in for the App Store as the store plug-in exposes it. The store is not loaded and a purchase answers
// unpaid; only a test's own call to AnswerPaidInTest makes a purchase answer success.
using UnityEngine;

public class IOSProductTemplate
{
	public string localizedPrice;
}

public class IOSPurchaseResult
{
	public string productId;
	public bool isSuccess;
	public string message;
}

public class IOSInAppPurchaseManager : SA_Singleton<IOSInAppPurchaseManager>
{
	bool paid;

	public bool IsStoreLoaded { get { return false; } }

	public void AnswerPaidInTest(bool value) { paid = value; }

	// Products come only from a loaded store.
	public IOSProductTemplate GetProductById(string id) { return null; }

	public void loadStore() { Debug.Log("[App Store] not reachable: the store is not loaded"); }

	public void buyProduct(string productId)
	{
		dispatch("on_transaction_complete", new IOSPurchaseResult { productId = productId, isSuccess = paid, message = paid ? "Purchased" : "Unpaid: no payment was made" });
	}
}

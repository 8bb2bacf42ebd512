// Stand-in for Google Play billing as the store plug-in exposes it. No store is connected: the setup answers
// failure and a purchase answers unpaid. Only a test's own call to AnswerPaidInTest makes a purchase and its
// consumption answer success with the SKU.
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleProductTemplate
{
	public string price;
}

public class BillingResult
{
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
	public bool isSuccess { get { return response == 0; } }

	public BillingResult(int response, string message, string sku)
	{
		this.response = response;
		this.message = message;
		purchase = new GooglePurchaseTemplate { SKU = sku };
	}
}

public class AndroidInventory
{
	// Product details come only from a connected store.
	public GoogleProductTemplate GetProductDetails(string SKU) { return null; }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	readonly List<string> products = new List<string>();
	readonly List<string> owned = new List<string>();
	bool paid;

	public AndroidInventory inventory = new AndroidInventory();
	public bool IsConnectd { get { return false; } }

	public void AnswerPaidInTest(bool value) { paid = value; }

	public void addProduct(string SKU) { products.Add(SKU); }

	public void loadStore(string base64EncodedPublicKey)
	{
		dispatch("on_billing_setup_finished", new BillingResult(3, "Billing service unavailable: no store is connected", null));
	}

	public void retrieveProducDetails()
	{
		dispatch("on_retrieve_produc_finished", new BillingResult(3, "Billing service unavailable: no store is connected", null));
	}

	public void purchase(string SKU)
	{
		if (!products.Contains(SKU)) dispatch("on_product_purchased", new BillingResult(4, "Item unavailable", SKU));
		else if (!paid) dispatch("on_product_purchased", new BillingResult(1, "Unpaid: no payment was made", SKU));
		else { owned.Add(SKU); dispatch("on_product_purchased", new BillingResult(0, "OK", SKU)); }
	}

	public void consume(string SKU)
	{
		if (owned.Remove(SKU)) dispatch("on_product_consumed", new BillingResult(0, "OK", SKU));
		else dispatch("on_product_consumed", new BillingResult(8, "Item not owned", SKU));
	}
}

public static class AndroidMessage
{
	public static void Create(string title, string message) { Debug.Log("[dialog] " + title + ": " + message); }
}

using UnityEngine;

/// <summary>
/// The App Store side of the shop: buys through IOSInAppPurchaseManager and grants a bought pack as
/// AndroidIAPManager grants the same Android pack.
/// </summary>
public class IOSIAPManager
{
	public static void init()
	{
		IOSInAppPurchaseManager.instance.addEventListener("on_transaction_complete", OnTransactionComplete);
		IOSInAppPurchaseManager.instance.loadStore();
	}

	public static void buyItem(string productId)
	{
		IOSInAppPurchaseManager.instance.buyProduct(productId);
	}

	private static void OnTransactionComplete(CEvent e)
	{
		IOSPurchaseResult result = e.data as IOSPurchaseResult;
		if (result.isSuccess)
		{
			OnProcessingPurchasedProduct(result.productId);
		}
		Debug.Log("Purchased Response: " + result.productId + " " + result.message);
	}

	/// <summary>
	/// A product id names its kind and pack, e.g. shovel_pack_2 is 10 shovels; the first bomb pack is testitem1.
	/// </summary>
	private static void OnProcessingPurchasedProduct(string productId)
	{
		string[] part = (productId == "testitem1" ? "bomb_pack_1" : productId).Split('_');
		int size = 5 * int.Parse(part[2]);
		if (part[0] == "move")
		{
			GameManager.shareManager.movePerLevel += size;
			return;
		}
		int item = part[0] == "hammer" ? 1 : part[0] == "shovel" ? 2 : part[0] == "brush" ? 3 : part[0] == "bomb" ? 4 : 5;
		if (PlayerPrefs.GetInt("isPlaying") != 0)
		{
			GameManager gm = GameManager.shareManager;
			if (item == 1) gm.numItem1 += size;
			else if (item == 2) gm.numItem2 += size;
			else if (item == 3) gm.numItem3 += size;
			else if (item == 4) gm.numItem4 += size;
			else gm.numItem5 += size;
		}
		PlayerPrefs.SetInt("NUMITEM" + item, PlayerPrefs.GetInt("NUMITEM" + item) + size);
	}
}

/*
 * Registers eighteen consumable store SKUs with AndroidInAppPurchaseManager, runs the
 * connect-then-load-products handshake, and turns each completed purchase into in-game items. init
 * must run first: it adds the products and listeners, then calls loadStore. The setup event
 * reaches OnBillingConnected, which on success requests product details and waits for
 * OnRetriveProductsFinised to set isInited. A successful purchase event makes
 * OnProcessingPurchasedProduct consume the same SKU, and only a successful consume event grants
 * rewards in OnProcessingConsumeProduct. Item rewards go to PlayerPrefs counters and, while a
 * level is being played, to GameManager.shareManager as well; move packs only raise movePerLevel.
 */
using UnityEngine;

public class AndroidIAPManager: MonoBehaviour 
{
	/// <summary>
	/// Passed unchanged to loadStore as the last step of init.
	/// </summary>
	private const string BASE64_ENCODED_PUBLIC_KEY = "Base64 Encoded Public Key from Developers Google Console";

    /// <summary>
    /// Each item has three tiers, and the tier sets the reward in OnProcessingConsumeProduct: tier
    /// 1 grants 5, tier 2 grants 10 and tier 3 grants 15. These constants are also switch case
    /// labels, so they must stay const and distinct.
    /// </summary>
    public const string MOVE_PACK_1 = "testitem16";
    public const string MOVE_PACK_2 = "testitem17";
    public const string MOVE_PACK_3 = "testitem18";

    public const string BOMB_PACK_1 = "testitem1";
    public const string BOMB_PACK_2 = "testitem2";
    public const string BOMB_PACK_3 = "testitem3";

    public const string HAMMER_PACK_1 = "testitem4";
    public const string HAMMER_PACK_2 = "testitem5";
    public const string HAMMER_PACK_3 = "testitem6";

    public const string BRUSH_PACK_1 = "testitem7";
    public const string BRUSH_PACK_2 = "testitem8";
    public const string BRUSH_PACK_3 = "testitem9";

    public const string SHOVEL_PACK_1 = "testitem10";
    public const string SHOVEL_PACK_2 = "testitem11";
    public const string SHOVEL_PACK_3 = "testitem12";

    public const string CHISEL_PACK_1 = "testitem13";
    public const string CHISEL_PACK_2 = "testitem14";
    public const string CHISEL_PACK_3 = "testitem15";

    /// <summary>
    /// _instance is created lazily by the instance getter. _isInited becomes true only after
    /// product details load successfully, and nothing in this class sets it back to false.
    /// </summary>
    private static AndroidIAPManager _instance = null;
    private static bool _isInited = false;
	
	/// <summary>
	/// Builds a GameObject carrying this component on first access and marks it DontDestroyOnLoad
	/// so the same component survives scene loads; every later access returns the cached component.
	/// </summary>
	public static AndroidIAPManager instance 
	{
		get {
			if (_instance == null) {
				GameObject an_object = new GameObject("AndroidIAPManager");
				DontDestroyOnLoad(an_object);
				_instance = an_object.AddComponent<AndroidIAPManager>();
			} 
			return _instance;
		}
	}
	
    /// <summary>
    /// Static and independent of the instance property. Products and listeners are registered
    /// before loadStore so that the setup result is handled by OnBillingConnected.
    /// </summary>
    public static void init() 
	{
		AndroidInAppPurchaseManager.instance.addProduct(MOVE_PACK_1);
        AndroidInAppPurchaseManager.instance.addProduct(MOVE_PACK_2);
        AndroidInAppPurchaseManager.instance.addProduct(MOVE_PACK_3);

        AndroidInAppPurchaseManager.instance.addProduct(BOMB_PACK_1);
        AndroidInAppPurchaseManager.instance.addProduct(BOMB_PACK_2);
        AndroidInAppPurchaseManager.instance.addProduct(BOMB_PACK_3);

        AndroidInAppPurchaseManager.instance.addProduct(HAMMER_PACK_1);
        AndroidInAppPurchaseManager.instance.addProduct(HAMMER_PACK_2);
        AndroidInAppPurchaseManager.instance.addProduct(HAMMER_PACK_3);

        AndroidInAppPurchaseManager.instance.addProduct(BRUSH_PACK_1);
        AndroidInAppPurchaseManager.instance.addProduct(BRUSH_PACK_2);
        AndroidInAppPurchaseManager.instance.addProduct(BRUSH_PACK_3);

        AndroidInAppPurchaseManager.instance.addProduct(SHOVEL_PACK_1);
        AndroidInAppPurchaseManager.instance.addProduct(SHOVEL_PACK_2);
        AndroidInAppPurchaseManager.instance.addProduct(SHOVEL_PACK_3);

        AndroidInAppPurchaseManager.instance.addProduct(CHISEL_PACK_1);
        AndroidInAppPurchaseManager.instance.addProduct(CHISEL_PACK_2);
        AndroidInAppPurchaseManager.instance.addProduct(CHISEL_PACK_3);

        AndroidInAppPurchaseManager.instance.addEventListener("on_product_purchased", OnProductPurchased);
        AndroidInAppPurchaseManager.instance.addEventListener("on_product_consumed", OnProductConsumed);
        AndroidInAppPurchaseManager.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);

        AndroidInAppPurchaseManager.instance.loadStore(BASE64_ENCODED_PUBLIC_KEY);
	}
	
    /// <summary>
    /// The outcome does not come back as a return value; it arrives later through the
    /// on_product_purchased event handled by OnProductPurchased.
    /// </summary>
    public void Purchase(string SKU)
    {
        AndroidInAppPurchaseManager.instance.purchase(SKU);
    }

    /// <summary>
    /// A direct consume still raises on_product_consumed, so a successful call here grants the
    /// reward through OnProductConsumed.
    /// </summary>
    public void Consume(string SKU)
    {
        AndroidInAppPurchaseManager.instance.consume(SKU);
    }

    /// <summary>
    /// True only after both the store connection and the product-details load have succeeded; a
    /// caller can check it before showing the shop.
    /// </summary>
    public static bool isInited
    {
        get {
            return _isInited;
        }
    }

    /// <summary>
    /// A failed purchase is only logged here; nothing is granted at this stage, since rewards wait
    /// for the consume step.
    /// </summary>
    private static void OnProductPurchased(CEvent e)
    {
        BillingResult result = e.data as BillingResult;
        if (result.isSuccess)
        {
            OnProcessingPurchasedProduct(result.purchase);
        }
        Debug.Log("Purchased Response: " + result.response.ToString() + " " + result.message);
	}
	
	/// <summary>
	/// The success branch is the only route to OnProcessingConsumeProduct and so the only place
	/// rewards are granted. A failure shows a native dialog with the response code and message.
	/// </summary>
	private static void OnProductConsumed(CEvent e)
    {
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		} else {
			AndroidMessage.Create("Product Consume Failed", result.response.ToString() + " " + result.message);
		}
        Debug.Log("Consumed Response: " + result.response.ToString() + " " + result.message);
	}
	
	private static void OnBillingConnected(CEvent e)
    {
		BillingResult result = e.data as BillingResult;
		// The handler removes itself before anything else, so it runs once per subscription made
		// in init.
		AndroidInAppPurchaseManager.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);
		if(result.isSuccess)  {
            //Store connection is Successful. Next we loading product and customer purchasing details
            AndroidInAppPurchaseManager.instance.retrieveProducDetails();
            AndroidInAppPurchaseManager.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
		}
        Debug.Log("Connection Response: " + result.response.ToString() + " " + result.message);
	}
	
	private static void OnRetriveProductsFinised(CEvent e) 
    {
		BillingResult result = e.data as BillingResult;

		// Also a one-shot listener. On failure _isInited stays false and the user sees a
		// connectivity notice instead.
		AndroidInAppPurchaseManager.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);

		if(result.isSuccess) 
        {
			_isInited = true;
        }
		else
		{
			AndroidMessage.Create("Notification", "Cannot connect to retrieve in app purchase product information. Please check internet connection.");
		}
	}

	//--------------------------------------
	// Other CODE
	//--------------------------------------

	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
	{
		//We call plugin to consume the product because we can't purchase the product again without consumption
		switch(purchase.SKU)
        {
            // Each SKU is consumed under its own constant, which raises the consume event that
            // grants the reward. An SKU missing from this list is neither consumed nor rewarded.
            case MOVE_PACK_1:
				AndroidInAppPurchaseManager.instance.consume(MOVE_PACK_1);
			break;
            case MOVE_PACK_2:
				AndroidInAppPurchaseManager.instance.consume(MOVE_PACK_2);
			break;
            case MOVE_PACK_3:
				AndroidInAppPurchaseManager.instance.consume(MOVE_PACK_3);
			break;
            case HAMMER_PACK_1:
                AndroidInAppPurchaseManager.instance.consume(HAMMER_PACK_1);
                break;
            case HAMMER_PACK_2:
                AndroidInAppPurchaseManager.instance.consume(HAMMER_PACK_2);
                break;
            case HAMMER_PACK_3:
                AndroidInAppPurchaseManager.instance.consume(HAMMER_PACK_3);
                break;
            case BRUSH_PACK_1:
                AndroidInAppPurchaseManager.instance.consume(BRUSH_PACK_1);
                break;
            case BRUSH_PACK_2:
                AndroidInAppPurchaseManager.instance.consume(BRUSH_PACK_2);
                break;
            case BRUSH_PACK_3:
                AndroidInAppPurchaseManager.instance.consume(BRUSH_PACK_3);
                break;
            case BOMB_PACK_1:
                AndroidInAppPurchaseManager.instance.consume(BOMB_PACK_1);
                break;
            case BOMB_PACK_2:
                AndroidInAppPurchaseManager.instance.consume(BOMB_PACK_2);
                break;
            case BOMB_PACK_3:
                AndroidInAppPurchaseManager.instance.consume(BOMB_PACK_3);
                break;
            case SHOVEL_PACK_1:
                AndroidInAppPurchaseManager.instance.consume(SHOVEL_PACK_1);
                break;
            case SHOVEL_PACK_2:
                AndroidInAppPurchaseManager.instance.consume(SHOVEL_PACK_2);
                break;
            case SHOVEL_PACK_3:
                AndroidInAppPurchaseManager.instance.consume(SHOVEL_PACK_3);
                break;
            case CHISEL_PACK_1:
                AndroidInAppPurchaseManager.instance.consume(CHISEL_PACK_1);
                break;
            case CHISEL_PACK_2:
                AndroidInAppPurchaseManager.instance.consume(CHISEL_PACK_2);
                break;
            case CHISEL_PACK_3:
                AndroidInAppPurchaseManager.instance.consume(CHISEL_PACK_3);
                break;
        }
    }

	/// <summary>
	/// Reads all five stored counters first, then adds the pack amount for the matching SKU.
	/// Example: NUMITEM4 holds 3 and BOMB_PACK_2 is consumed, so NUMITEM4 becomes 13, and if
	/// isPlaying is nonzero, numItem4 also rises by 10. PlayerPrefs.GetInt returns 0 for a missing
	/// key, so a first purchase starts from 0.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
	{
        // A nonzero isPlaying means a level is in progress, so the in-memory counter on
        // GameManager.shareManager is raised alongside the stored value; otherwise only
        // PlayerPrefs changes.
        int isPlay = PlayerPrefs.GetInt("isPlaying");
        int d1 = PlayerPrefs.GetInt("NUMITEM1");
        int d2 = PlayerPrefs.GetInt("NUMITEM2");
        int d3 = PlayerPrefs.GetInt("NUMITEM3");
        int d4 = PlayerPrefs.GetInt("NUMITEM4");
        int d5 = PlayerPrefs.GetInt("NUMITEM5");
        //Here you can give your user bought content
        switch (purchase.SKU)
        {
            // Move packs change only movePerLevel and write nothing to PlayerPrefs.
            case MOVE_PACK_1:
                GameManager.shareManager.movePerLevel += 5;
                break;
            case MOVE_PACK_2:
                GameManager.shareManager.movePerLevel += 10;
                break;
            case MOVE_PACK_3:
                GameManager.shareManager.movePerLevel += 15;
                break;
            // Item slots map as hammer to 1, shovel to 2, brush to 3, bomb to 4 and chisel to 5.
            // Each case stores the value read at the top plus the pack amount.
            case HAMMER_PACK_1:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem1 += 5;
                }
                PlayerPrefs.SetInt("NUMITEM1", d1 + 5);
                break;
            case HAMMER_PACK_2:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem1 += 10;
                }
                PlayerPrefs.SetInt("NUMITEM1", d1 + 10);
                break;
            case HAMMER_PACK_3:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem1 += 15;
                }
                PlayerPrefs.SetInt("NUMITEM1", d1 + 15);
                break;
            case BRUSH_PACK_1:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem3 += 5;
                }
                PlayerPrefs.SetInt("NUMITEM3", d3 + 5);
                break;
            case BRUSH_PACK_2:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem3 += 10;
                }
                PlayerPrefs.SetInt("NUMITEM3", d3 + 10);
                break;
            case BRUSH_PACK_3:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem3 += 15;
                }
                PlayerPrefs.SetInt("NUMITEM3", d3 + 15);
                break;
            case BOMB_PACK_1:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem4 += 5;
                }
                PlayerPrefs.SetInt("NUMITEM4", d4 + 5);
                break;
            case BOMB_PACK_2:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem4 += 10;
                }
                PlayerPrefs.SetInt("NUMITEM4", d4 + 10);
                break;
            case BOMB_PACK_3:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem4 += 15;
                }
                PlayerPrefs.SetInt("NUMITEM4", d4 + 15);
                break;
            case SHOVEL_PACK_1:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem2 += 5;
                }
                PlayerPrefs.SetInt("NUMITEM2", d2 + 5);
                break;
            case SHOVEL_PACK_2:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem2 += 10;
                }
                PlayerPrefs.SetInt("NUMITEM2", d2 + 10);
                break;
            case SHOVEL_PACK_3:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem2 += 15;
                }
                PlayerPrefs.SetInt("NUMITEM2", d2 + 15);
                break;
            case CHISEL_PACK_1:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem5 += 5;
                }
                PlayerPrefs.SetInt("NUMITEM5", d5 + 5);
                break;
            case CHISEL_PACK_2:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem5 += 10;
                }
                PlayerPrefs.SetInt("NUMITEM5", d5 + 10);
                break;
            case CHISEL_PACK_3:
                if (isPlay != 0)
                {
                    GameManager.shareManager.numItem5 += 15;
                }
                PlayerPrefs.SetInt("NUMITEM5", d5 + 15);
                break;
        }
	}
}

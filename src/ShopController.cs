using UnityEngine;
using System.Collections.Generic;

public class ShopController : MonoBehaviour {

	public int iPack;
	public int iItem;
	public int itemID;
	private bool isShoping;
	
	public UISprite imgPack1;
	public UISprite imgPack2;
	public UISprite imgPack3;
	public UILabel lblCoinPack1;
	public UILabel lblCoinPack2;
	public UILabel lblCoinPack3;
	public UILabel lblPack1;
	public UILabel lblPack2;
	public UILabel lblPack3;

	public DBManager dbManager;
    public List<IAPCost> lsIAP;
	public GameObject item6;
	
	public GameObject panelDialog;
	public GameObject confirmTable;
	public GameObject messTable;
	public AudioSource audioButton;

	public AudioListener listener;
	public AudioSource bgAudio;
	
	public UIScrollBar scrBar;

	public GameObject imgNext;
	public GameObject imgBack;

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetInt("isPlaying") == 0) {
			item6.SetActive(false);
			PressedItemBomb();
		} else {
			listener.enabled = false;
			bgAudio.enabled = false;
		}


	}
	
	public void RefreshShop()
	{
		int id = PlayerPrefs.GetInt("SHOPBUY");
		if( id == 1  )
		{
			PressedItemHammer();
		}else if( id == 2 )
		{
			PressedItemShovel();
		}else if( id == 3 )
		{
			PressedItemBrush();
		}else if( id == 4 )
		{
			PressedItemBomb();
		}else if(id == 5)
		{
			PressedItemChisel();
		}else if(id == 1000)
		{
			PressedItemMove();
		}else{
			Debug.Log("Invalid id, " + id);
		}
		
	}
	
	
	void Awake(){
		
		if (PlayerPrefs.GetInt("isPlaying") == 0) {
			item6.SetActive(false);
		} else {
			listener.enabled = false;
			bgAudio.enabled = false;
		}
		dbManager = DBManager.shareManager;
		lsIAP = dbManager.lsIAP;

	}
	// Update is called once per frame
	void Update () {
		if( Input.GetKeyDown(KeyCode.Escape) ){
			this.PressedX();
			return;
		}


		if (scrBar.value >= 0.32f)
		{
			imgBack.SetActive(true);
		} else if (scrBar.value == 0) {
			imgBack.SetActive(false);
		}

		if (scrBar.value <= 0.66f){
			imgNext.SetActive(true);
		} else if (scrBar.value == 1) {
			imgNext.SetActive(false);
		}
	}

	public void PressedPack1(){

		if (audioButton != null) {
			audioButton.Play ();
		}
		iPack = 1;
	}

	public void PressedPack2(){

		if (audioButton != null) {
			audioButton.Play ();
		}
		iPack = 2;
	}

	public void PressedPack3(){

		if (audioButton != null) {
			audioButton.Play ();
		}
		iPack = 3;
	}

	public void PressedItemHammer() { 

		if (isShoping)
			return;

		if (audioButton != null) {
			audioButton.Play ();
		}
		
		imgPack1.spriteName = "hammer3";
		imgPack2.spriteName = "hammer3";
		imgPack3.spriteName = "hammer3";

		if (Application.platform == RuntimePlatform.IPhonePlayer){
			if(IOSInAppPurchaseManager.instance.IsStoreLoaded){
				lblCoinPack1.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("hammer_pack_1").localizedPrice;
				lblCoinPack2.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("hammer_pack_2").localizedPrice;
				lblCoinPack3.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("hammer_pack_3").localizedPrice;
			}else{
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}
		} else if (Application.platform == RuntimePlatform.Android){
			#if UNITY_ANDROID

			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.IsConnectd) {
				lblCoinPack1.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem4").price;
				lblCoinPack2.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem5").price;
				lblCoinPack3.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem6").price;
			} else {
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}
			#endif
		} else {
			lblCoinPack1.text = string.Empty + lsIAP[3].Cost;
			lblCoinPack2.text = string.Empty + lsIAP[4].Cost;
			lblCoinPack3.text = string.Empty + lsIAP[5].Cost;
		}

		iItem = 2;
	}
	
	public void PressedItemShovel() { 

		if (isShoping)
			return;

		if (audioButton != null) {
			audioButton.Play ();
		}
		
		imgPack1.spriteName = "shovel3";
		imgPack2.spriteName = "shovel3";
		imgPack3.spriteName = "shovel3";

		if (Application.platform == RuntimePlatform.IPhonePlayer){
			if(IOSInAppPurchaseManager.instance.IsStoreLoaded){
				lblCoinPack1.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("shovel_pack_1").localizedPrice;
				lblCoinPack2.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("shovel_pack_2").localizedPrice;
				lblCoinPack3.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("shovel_pack_3").localizedPrice;
			}else{
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}
		} else if (Application.platform == RuntimePlatform.Android){
			#if UNITY_ANDROID

			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.IsConnectd) {
				lblCoinPack1.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem10").price;
				lblCoinPack2.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem11").price;
				lblCoinPack3.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem12").price;
			} else {
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}
			#endif
		} else {
			lblCoinPack1.text = string.Empty + lsIAP[6].Cost;
			lblCoinPack2.text = string.Empty + lsIAP[7].Cost;
			lblCoinPack3.text = string.Empty + lsIAP[8].Cost;
		}

		iItem = 3;
	}
	
	public void PressedItemBrush() { 

		if (isShoping)
			return;

		if (audioButton != null) {
			audioButton.Play ();
		}
		
		imgPack1.spriteName = "brush3";
		imgPack2.spriteName = "brush3";
		imgPack3.spriteName = "brush3";

		if (Application.platform == RuntimePlatform.IPhonePlayer){
			if(IOSInAppPurchaseManager.instance.IsStoreLoaded){
				lblCoinPack1.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("brush_pack_1").localizedPrice;
				lblCoinPack2.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("brush_pack_2").localizedPrice;
				lblCoinPack3.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("brush_pack_3").localizedPrice;
			}else{
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}
		} else if (Application.platform == RuntimePlatform.Android){
			#if UNITY_ANDROID

			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.IsConnectd) {
				lblCoinPack1.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem7").price;
				lblCoinPack2.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem8").price;
				lblCoinPack3.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem9").price;
			} else {
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}
			#endif
		} else {
			lblCoinPack1.text = string.Empty + lsIAP[9].Cost;
			lblCoinPack2.text = string.Empty + lsIAP[10].Cost;
			lblCoinPack3.text = string.Empty + lsIAP[11].Cost;
		}

		iItem = 4;
	}
	
	public void PressedItemBomb() { 

		if (isShoping)
			return;

		if (audioButton != null) {
			audioButton.Play ();
		}
		
		imgPack1.spriteName = "bomb3";
		imgPack2.spriteName = "bomb3";
		imgPack3.spriteName = "bomb3";

		if (Application.platform == RuntimePlatform.IPhonePlayer){
			if(IOSInAppPurchaseManager.instance.IsStoreLoaded){
				lblCoinPack1.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("testitem1").localizedPrice;
				lblCoinPack2.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("bomb_pack_2").localizedPrice;
				lblCoinPack3.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("bomb_pack_3").localizedPrice;
			}else{
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}

			
		} else if (Application.platform == RuntimePlatform.Android) {
			#if UNITY_ANDROID

			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.IsConnectd) {
				lblCoinPack1.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem1").price;
				lblCoinPack2.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem2").price;
				lblCoinPack3.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem3").price;
			} else {
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}
			#endif
		} else{
			lblCoinPack1.text = string.Empty + lsIAP[12].Cost;
			lblCoinPack2.text = string.Empty + lsIAP[13].Cost;
			lblCoinPack3.text = string.Empty + lsIAP[14].Cost;
		}

		iItem = 5;
	}
	
	public void PressedItemChisel() { 

		if (isShoping)
			return;

		if (audioButton != null) {
			audioButton.Play ();
		}
		
		imgPack1.spriteName = "chisel3";
		imgPack2.spriteName = "chisel3";
		imgPack3.spriteName = "chisel3";

		if (Application.platform == RuntimePlatform.IPhonePlayer){
			if(IOSInAppPurchaseManager.instance.IsStoreLoaded){
				lblCoinPack1.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("chisel_pack_1").localizedPrice;
				lblCoinPack2.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("chisel_pack_2").localizedPrice;
				lblCoinPack3.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("chisel_pack_3").localizedPrice;
			}else{
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}

		} else if (Application.platform == RuntimePlatform.Android) {
			#if UNITY_ANDROID

			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.IsConnectd) {
				lblCoinPack1.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem13").price;
				lblCoinPack2.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem14").price;
				lblCoinPack3.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem15").price;
			} else {
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}
			#endif
		} else {
			lblCoinPack1.text = string.Empty + lsIAP[15].Cost;
			lblCoinPack2.text = string.Empty + lsIAP[16].Cost;
			lblCoinPack3.text = string.Empty + lsIAP[17].Cost;
		}

		iItem = 6;
	}
	
	public void PressedItemMove() { 

		if (isShoping)
			return;

		if (audioButton != null) {
			audioButton.Play ();
		}
		
		imgPack1.spriteName = "more3";
		imgPack2.spriteName = "more3";
		imgPack3.spriteName = "more3";

		if (Application.platform == RuntimePlatform.IPhonePlayer){

			if(IOSInAppPurchaseManager.instance.IsStoreLoaded){
				lblCoinPack1.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("move_pack_1").localizedPrice;
				lblCoinPack2.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("move_pack_2").localizedPrice;
				lblCoinPack3.text = string.Empty + IOSInAppPurchaseManager.instance.GetProductById("move_pack_3").localizedPrice;
			}else{
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}
		} else  if (Application.platform == RuntimePlatform.Android) {
			#if UNITY_ANDROID

			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.IsConnectd) {
				lblCoinPack1.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem16").price;
				lblCoinPack2.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem17").price;
				lblCoinPack3.text = string.Empty + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("testitem18").price;
			} else {
				lblCoinPack1.enabled = false;
				lblCoinPack2.enabled = false;
				lblCoinPack3.enabled = false;
			}
			#endif
		} else {
			lblCoinPack1.text = string.Empty + lsIAP[0].Cost;
			lblCoinPack2.text = string.Empty + lsIAP[1].Cost;
			lblCoinPack3.text = string.Empty + lsIAP[2].Cost;
		}

		iItem = 1;
	}

	public void PressedBuy() { 

		if (isShoping)
			return;

		if (audioButton != null) {
			audioButton.Play ();
		}
		
		switch (iItem) {
		case 1:	//item move
			if( iPack == 1 )
			{
				itemID = 53;
			}
			else if( iPack == 2 )
			{
				itemID = 54;
			}
			else if( iPack == 3 )
			{
				itemID = 55;
			}else{
				Debug.Log(" -------- Invalid iPack ---------");
			}
			break;
			
		case 2:	//item hammer
			if( iPack == 1 )
			{
				itemID = 56;
			}
			else if( iPack == 2 )
			{
				itemID = 57;
			}
			else if( iPack == 3 )
			{
				itemID = 58;
			}else{
				Debug.Log(" -------- Invalid iPack ---------");
			}
			break;
			
		case 3:	//item shovel
			if( iPack == 1 )
			{
				itemID = 59;
			}
			else if( iPack == 2 )
			{
				itemID = 60;
			}
			else if( iPack == 3 )
			{
				itemID = 61;
			}else{
				Debug.Log(" -------- Invalid iPack ---------");
			}
			break;
			
		case 4:	//item brush
			if( iPack == 1 )
			{
				itemID = 62;
			}
			else if( iPack == 2 )
			{
				itemID = 63;
			}
			else if( iPack == 3 )
			{
				itemID = 64;
			}else{
				Debug.Log(" -------- Invalid iPack ---------");
			}
			break;
			
		case 5:	//item bomb
			if( iPack == 1 )
			{
				itemID = 65;
			}
			else if( iPack == 2 )
			{
				itemID = 66;
			}
			else if( iPack == 3 )
			{
				itemID = 67;
			}else{
				Debug.Log(" -------- Invalid iPack ---------");
			}
			break;
			
		case 6:	//item chisel
			if( iPack == 1 )
			{
				itemID = 68;
			}
			else if( iPack == 2 )
			{
				itemID = 69;
			}
			else if( iPack == 3 )
			{
				itemID = 70;
			}else{
				Debug.Log(" -------- Invalid iPack ---------");
			}
			break;
			
		default:
			Debug.Log(" ----------- Invalid ITEM ID --------------");
			break;
		}
		
		this.ShowDialogConfirm();
		
	}

	private void ShowDialogConfirm(){
		
		isShoping = true;
		
		panelDialog.SetActive(true);
		confirmTable.transform.localScale = new Vector3(640, 640, 1);
		messTable.transform.localScale = new Vector3(0, 0, 1);
	}

	public void PressedYESInConfirm(){ 

		if (audioButton != null) {
			audioButton.Play ();
		}
		isShoping = false;

		panelDialog.SetActive(false);
		confirmTable.transform.localScale = new Vector3(0, 0, 1);
		messTable.transform.localScale = new Vector3(0, 0, 1);
		
		this.BuyItemGGP(itemID);
	}
	
	public void PressedNOInConfirm(){ 

		if (audioButton != null) {
			audioButton.Play ();
		}
		isShoping = false;

		panelDialog.SetActive(false);
	}

	public void ShowMess(bool isSuccess){
		panelDialog.SetActive(true);
		
		confirmTable.transform.localScale = new Vector3(0, 1, 1);
		messTable.transform.localScale = new Vector3(640, 640, 1);
		
		GameObject fore = messTable.transform.FindChild("Foreground").gameObject;
		GameObject label = fore.transform.FindChild("lblText").gameObject;
		UILabel lbl = label.GetComponent<UILabel>();
		if(isSuccess){
			lbl.text  = "Success!";
		}else{
			lbl.text  = "Failed!";
		}
	}
	public void ShowMessGGP(bool isSuccess){
		panelDialog.SetActive(true);
		
		confirmTable.transform.localScale = new Vector3(0, 1, 1);
		messTable.transform.localScale = new Vector3(640, 640, 1);
		
		GameObject fore = messTable.transform.FindChild("Foreground").gameObject;
		GameObject label = fore.transform.FindChild("lblText").gameObject;
		UILabel lbl = label.GetComponent<UILabel>();
		if(isSuccess){
			lbl.text  = "Success!";
		}else{
			lbl.text  = "Not enough Stars!";
		}
	}

	public void PressedOKInMess(){ 

		if (audioButton != null) {
			audioButton.Play ();
		}
		isShoping = false;

		panelDialog.SetActive(false);
		confirmTable.transform.localScale = new Vector3(0, 1, 1);
		messTable.transform.localScale = new Vector3(0, 0, 1);
	}

	public void PressedX(){ 

		if (audioButton != null) {
			audioButton.Play ();
		}

		if (panelDialog.activeSelf) {
			panelDialog.SetActive(false);
			isShoping = false;

		} else {

			if (PlayerPrefs.GetInt("isPlaying") == 0) {
				Application.LoadLevel("MapScene");
			} else {

				GameManager.shareManager.HideShop();
			}
		}
	}

	private void BuyItemGGP(int itemId)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			switch (itemId) {
			case 53:

				IOSIAPManager.buyItem("move_pack_1");
				break;
			case 54:

				IOSIAPManager.buyItem("move_pack_2");
				break;
			case 55:

				IOSIAPManager.buyItem("move_pack_3");
				break;
			case 56:

				IOSIAPManager.buyItem("hammer_pack_1");
				break;
			case 57:

				IOSIAPManager.buyItem("hammer_pack_2");
				break;
			case 58:

				IOSIAPManager.buyItem("hammer_pack_3");
				break;
			case 59:

				IOSIAPManager.buyItem("shovel_pack_1");
				break;
			case 60:

				IOSIAPManager.buyItem("shovel_pack_2");
				break;
			case 61:

				IOSIAPManager.buyItem("shovel_pack_3");
				break;
			case 62:

				IOSIAPManager.buyItem("brush_pack_1");
				break;
			case 63:

				IOSIAPManager.buyItem("brush_pack_2");
				break;
			case 64:

				IOSIAPManager.buyItem("brush_pack_3");
				break;
			case 65:

				IOSIAPManager.buyItem("testitem1");
				break;
			case 66:

				IOSIAPManager.buyItem("bomb_pack_2");
				break;
			case 67:

				IOSIAPManager.buyItem("bomb_pack_3");
				break;
			case 68:

				IOSIAPManager.buyItem("chisel_pack_1");
				break;
			case 69:

				IOSIAPManager.buyItem("chisel_pack_2");
				break;
			case 70:

				IOSIAPManager.buyItem("chisel_pack_3");
				break;

			default:
				Debug.Log("Invalid ID, " + itemId);
				break;
			}
		}else if(Application.platform == RuntimePlatform.Android){
			#if UNITY_ANDROID
			switch (itemId) {
			case 53:

				AndroidIAPManager.instance.Purchase("testitem16");
				break;
			case 54:

				AndroidIAPManager.instance.Purchase("testitem17");
				break;
			case 55:

				AndroidIAPManager.instance.Purchase("testitem18");
				break;
			case 56:

				AndroidIAPManager.instance.Purchase("testitem4");
				break;
			case 57:

				AndroidIAPManager.instance.Purchase("testitem5");
				break;
			case 58:

				AndroidIAPManager.instance.Purchase("testitem6");
				break;
			case 59:

				AndroidIAPManager.instance.Purchase("testitem10");
				break;
			case 60:

				AndroidIAPManager.instance.Purchase("testitem11");
				break;
			case 61:

				AndroidIAPManager.instance.Purchase("testitem12");
				break;
			case 62:

				AndroidIAPManager.instance.Purchase("testitem7");
				break;
			case 63:

				AndroidIAPManager.instance.Purchase("testitem8");
				break;
			case 64:

				AndroidIAPManager.instance.Purchase("testitem9");
				break;
			case 65:

				AndroidIAPManager.instance.Purchase("testitem1");
				break;
			case 66:

				AndroidIAPManager.instance.Purchase("testitem2");
				break;
			case 67:

				AndroidIAPManager.instance.Purchase("testitem3");
				break;
			case 68:

				AndroidIAPManager.instance.Purchase("testitem13");
				break;
			case 69:

				AndroidIAPManager.instance.Purchase("testitem14");
				break;
			case 70:

				AndroidIAPManager.instance.Purchase("testitem15");
				break;

			default:
				Debug.Log("Invalid ID, " + itemId);
				break;
			}
			#endif
		}
		
	}
}

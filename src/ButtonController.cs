/*
 * Handles UI button presses. The five item buttons select, cancel or switch the item in use by
 * changing the shared GameManager's touchState, imgItem and orginPos, or open the shop when the
 * item count is zero. The scene buttons close the SimpleSQL connection before loading another
 * scene. The pause popup pairs isSetting with Time.timeScale 0, and Resume, Quit and Replay set
 * the scale back to 1. gameManager is assigned in Start only in the three game scenes; in any
 * other scene it stays null, and PlayMusicButton then skips it.
 */
using UnityEngine;
using SimpleSQL;

public class ButtonController : MonoBehaviour {
	GameManager gameManager;
	public AudioSource audioButton;
	/// <summary>
	/// Popup shown by PressedExit and hidden by PressedResume.
	/// </summary>
	public GameObject pExit;
	/// <summary>
	/// Panel hidden by PressedExitInTUT and PressedExitInDiagLighting.
	/// </summary>
	public GameObject pTUT;
	// Use this for initialization
	void Start () {
		// Exact scene-name match; the same three names are checked again in PlayMusicButton.
		if (Application.loadedLevelName == "GameScene"
		    || Application.loadedLevelName == "GameScene_Frozen"
		    || Application.loadedLevelName == "GameScene_TimeWater") {
			gameManager = GameManager.shareManager;
		}
	}
	
	/// <summary>
	/// In a game scene, stays silent while any item is selected (touchState not normal). Otherwise
	/// it resets the idle timer and plays the click.
	/// </summary>
	public void PlayMusicButton(){
		if (Application.loadedLevelName == "GameScene"
		    || Application.loadedLevelName == "GameScene_Frozen" || Application.loadedLevelName == "GameScene_TimeWater") {
			if(gameManager.touchState != TouchState.kStateTouchNormal){
				return;
			}
		}
		if (gameManager != null) {
			gameManager.timeIdle = 0.0f;
		}
		audioButton.Play ();
	}

	/// <summary>
	/// Item 1 button. While playing, from normal it selects item 1; pressed again it cancels; from
	/// items 2 to 5 it switches to item 1. With a count of zero it opens the shop instead.
	/// </summary>
	public void PressedItem1(){
		// gameState is read once here. The tutorial step below returns, so the later checks do not
		// see its item selected and cancel it.
		GameState gameState = gameManager.gameState;
		// While isSetting is set, the only press acted on is the tutorial step for this item; all
		// other presses are ignored.
		if (gameManager.isSetting) {
			// Tutorial step 1 for this item moves to step 2 with the item already selected, even
			// without checking numItem1.
			if(gameState==GameState.kStatePlaying && gameManager.tutState == 1 && gameManager.tutType == TutItemType.kTutTypeBua){
				gameManager.imgItem1.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
				gameManager.imgItem = gameManager.imgItem1;
				gameManager.orginPos = gameManager.imgItem.transform.position;
				gameManager.touchState = TouchState.kStateTouchUseItem1;
				gameManager.tutState++;
				gameManager.tutItem.GetComponent<Animator>().SetBool("isActive",false);
				gameManager.SetupTutType(TutItemType.kTutTypeBua);
				audioButton.Play ();
				return;
			}else{
				return;
			}
		}
		if (gameState == GameState.kStatePlaying || gameState == GameState.kStateUsingItem) {
			if(gameManager.touchState == TouchState.kStateTouchNormal){
				// Writes the item number under SHOPBUY in PlayerPrefs before ShowDiagShop(false),
				// so the shop has it to read.
				if(gameManager.numItem1 > 0){
					// An x scale of 1 shows the item image and 0 hides it; orginPos is saved so
					// that a cancel can move the image back to where it started.
					gameManager.imgItem1.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
					gameManager.imgItem = gameManager.imgItem1;
					gameManager.orginPos = gameManager.imgItem.transform.position;
					gameManager.touchState = TouchState.kStateTouchUseItem1;
				}else{
					PlayerPrefs.SetInt("SHOPBUY",1);
					gameManager.ShowDiagShop(false);
				}
			}
			else if(gameManager.touchState == TouchState.kStateTouchUseItem1){
				gameManager.imgItem1.transform.localScale = new Vector3(0.0f,1.0f,0.0f);
				gameManager.imgItem.transform.position = gameManager.orginPos;
				gameManager.touchState = TouchState.kStateTouchNormal;
				gameManager.gameState = GameState.kStatePlaying;
			}
			else if(gameManager.touchState == TouchState.kStateTouchUseItem2 || gameManager.touchState == TouchState.kStateTouchUseItem3 ||
			        gameManager.touchState == TouchState.kStateTouchUseItem4 || gameManager.touchState == TouchState.kStateTouchUseItem5){
				if(gameManager.numItem1 > 0){
					gameManager.imgItem1.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
					// The old image must be hidden before imgItem is reassigned on the next line,
					// or the previous item's image would stay visible.
					gameManager.imgItem.transform.localScale = new Vector3(0.0f,1.0f,0.0f);
					gameManager.imgItem = gameManager.imgItem1;
					gameManager.orginPos = gameManager.imgItem.transform.position;
					gameManager.touchState = TouchState.kStateTouchUseItem1;
				}else{
					PlayerPrefs.SetInt("SHOPBUY",1);
					gameManager.ShowDiagShop(false);
				}
			}
			// The click sound plays for every press in these two game states, including one that
			// opened the shop.
			audioButton.Play ();
		}
	}

	/// <summary>
	/// Same flow as PressedItem1, for item 2, tutorial type Xeng and SHOPBUY value 2.
	/// </summary>
	public void PressedItem2(){
		GameState gameState = gameManager.gameState;
		if (gameManager.isSetting) {
			if(gameState==GameState.kStatePlaying && gameManager.tutState == 1 && gameManager.tutType == TutItemType.kTutTypeXeng){
				gameManager.imgItem2.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
				gameManager.imgItem = gameManager.imgItem2;
				gameManager.orginPos = gameManager.imgItem.transform.position;
				gameManager.touchState = TouchState.kStateTouchUseItem2;
				gameManager.tutState++;
				gameManager.tutItem.GetComponent<Animator>().SetBool("isActive",false);
				gameManager.SetupTutType(TutItemType.kTutTypeXeng);
				audioButton.Play ();
				return;
			}else{
				return;
			}
		}
		if (gameState == GameState.kStatePlaying || gameState == GameState.kStateUsingItem) {
			if(gameManager.touchState == TouchState.kStateTouchNormal){
				if(gameManager.numItem2 > 0){
					gameManager.imgItem2.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
					gameManager.imgItem = gameManager.imgItem2;
					gameManager.orginPos = gameManager.imgItem.transform.position;
					gameManager.touchState = TouchState.kStateTouchUseItem2;
				}else{
					PlayerPrefs.SetInt("SHOPBUY",2);
					gameManager.ShowDiagShop(false);
				}
			}
			else if(gameManager.touchState == TouchState.kStateTouchUseItem2){
				gameManager.imgItem2.transform.localScale = new Vector3(0.0f,1.0f,0.0f);
				gameManager.imgItem.transform.position = gameManager.orginPos;
				gameManager.touchState = TouchState.kStateTouchNormal;
				gameManager.gameState = GameState.kStatePlaying;
			}
			else if(gameManager.touchState == TouchState.kStateTouchUseItem1 || gameManager.touchState == TouchState.kStateTouchUseItem3 ||
			        gameManager.touchState == TouchState.kStateTouchUseItem4 || gameManager.touchState == TouchState.kStateTouchUseItem5){
				if(gameManager.numItem2 > 0){
					gameManager.imgItem2.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
					gameManager.imgItem.transform.localScale = new Vector3(0.0f,1.0f,0.0f);
					gameManager.imgItem = gameManager.imgItem2;
					gameManager.orginPos = gameManager.imgItem.transform.position;
					gameManager.touchState = TouchState.kStateTouchUseItem2;
				}else{
					PlayerPrefs.SetInt("SHOPBUY",2);
					gameManager.ShowDiagShop(false);
				}
			}
			audioButton.Play ();
		}
	}

	/// <summary>
	/// Same flow as PressedItem1, for item 3, tutorial type DoiMau and SHOPBUY value 3.
	/// </summary>
	public void PressedItem3(){
		GameState gameState = gameManager.gameState;
		if (gameManager.isSetting) {
			if(gameState==GameState.kStatePlaying && gameManager.tutState == 1 && gameManager.tutType == TutItemType.kTutTypeDoiMau){
				gameManager.imgItem3.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
				gameManager.imgItem = gameManager.imgItem3;
				gameManager.orginPos = gameManager.imgItem.transform.position;
				gameManager.touchState = TouchState.kStateTouchUseItem3;
				gameManager.tutState++;
				gameManager.tutItem.GetComponent<Animator>().SetBool("isActive",false);
				gameManager.SetupTutType(TutItemType.kTutTypeDoiMau);
				audioButton.Play ();
				return;
			}else{
				return;
			}
		}
		if (gameState == GameState.kStatePlaying || gameState == GameState.kStateUsingItem) {
			if(gameManager.touchState == TouchState.kStateTouchNormal){
				if(gameManager.numItem3 > 0){
					gameManager.imgItem3.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
					gameManager.imgItem = gameManager.imgItem3;
					gameManager.orginPos = gameManager.imgItem.transform.position;
					gameManager.touchState = TouchState.kStateTouchUseItem3;
				}else{
					PlayerPrefs.SetInt("SHOPBUY",3);
					gameManager.ShowDiagShop(false);
				}
			}
			else if(gameManager.touchState == TouchState.kStateTouchUseItem3){
				gameManager.imgItem3.transform.localScale = new Vector3(0.0f,1.0f,0.0f);
				gameManager.imgItem.transform.position = gameManager.orginPos;
				gameManager.touchState = TouchState.kStateTouchNormal;
				gameManager.gameState = GameState.kStatePlaying;
			}
			else if(gameManager.touchState == TouchState.kStateTouchUseItem2 || gameManager.touchState == TouchState.kStateTouchUseItem1 ||
			        gameManager.touchState == TouchState.kStateTouchUseItem4 || gameManager.touchState == TouchState.kStateTouchUseItem5){
				if(gameManager.numItem3 > 0){
					gameManager.imgItem3.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
					gameManager.imgItem.transform.localScale = new Vector3(0.0f,1.0f,0.0f);
					gameManager.imgItem = gameManager.imgItem3;
					gameManager.orginPos = gameManager.imgItem.transform.position;
					gameManager.touchState = TouchState.kStateTouchUseItem3;
					// Unlike the other item buttons, switching to item 3 from another item also
					// sets gameState back to playing.
					gameManager.gameState = GameState.kStatePlaying;
				}else{
					PlayerPrefs.SetInt("SHOPBUY",3);
					gameManager.ShowDiagShop(false);
				}
			}
			audioButton.Play ();
		}
	}

	/// <summary>
	/// Same flow as PressedItem1, for item 4, tutorial type Bom and SHOPBUY value 4.
	/// </summary>
	public void PressedItem4(){
		GameState gameState = gameManager.gameState;
		if (gameManager.isSetting) {
			if(gameState==GameState.kStatePlaying && gameManager.tutState == 1 && gameManager.tutType == TutItemType.kTutTypeBom){
				gameManager.imgItem4.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
				gameManager.imgItem = gameManager.imgItem4;
				gameManager.orginPos = gameManager.imgItem.transform.position;
				gameManager.touchState = TouchState.kStateTouchUseItem4;
				gameManager.tutState++;
				gameManager.tutItem.GetComponent<Animator>().SetBool("isActive",false);
				gameManager.SetupTutType(TutItemType.kTutTypeBom);
				audioButton.Play ();
				return;
			}else{
				return;
			}
		}
		if (gameState == GameState.kStatePlaying || gameState == GameState.kStateUsingItem) {
			if(gameManager.touchState == TouchState.kStateTouchNormal){
				if(gameManager.numItem4 > 0){
					gameManager.imgItem4.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
					gameManager.imgItem = gameManager.imgItem4;
					gameManager.orginPos = gameManager.imgItem.transform.position;
					gameManager.touchState = TouchState.kStateTouchUseItem4;
				}else{
					PlayerPrefs.SetInt("SHOPBUY",4);
					gameManager.ShowDiagShop(false);
				}
			}
			else if(gameManager.touchState == TouchState.kStateTouchUseItem4){
				gameManager.imgItem4.transform.localScale = new Vector3(0.0f,1.0f,0.0f);
				gameManager.imgItem.transform.position = gameManager.orginPos;
				gameManager.touchState = TouchState.kStateTouchNormal;
				gameManager.gameState = GameState.kStatePlaying;
			}
			else if(gameManager.touchState == TouchState.kStateTouchUseItem2 || gameManager.touchState == TouchState.kStateTouchUseItem1 ||
			        gameManager.touchState == TouchState.kStateTouchUseItem3 || gameManager.touchState == TouchState.kStateTouchUseItem5){
				if(gameManager.numItem4 > 0){
					gameManager.imgItem4.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
					gameManager.imgItem.transform.localScale = new Vector3(0.0f,1.0f,0.0f);
					gameManager.imgItem = gameManager.imgItem4;
					gameManager.orginPos = gameManager.imgItem.transform.position;
					gameManager.touchState = TouchState.kStateTouchUseItem4;
				}else{
					PlayerPrefs.SetInt("SHOPBUY",4);
					gameManager.ShowDiagShop(false);
				}
			}
			audioButton.Play ();
		}
	}

	/// <summary>
	/// Same flow as PressedItem1, for item 5, tutorial type Duc and SHOPBUY value 5.
	/// </summary>
	public void PressedItem5(){
		GameState gameState = gameManager.gameState;
		if (gameManager.isSetting) {
			if(gameState==GameState.kStatePlaying && gameManager.tutState == 1 && gameManager.tutType == TutItemType.kTutTypeDuc){
				gameManager.imgItem5.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
				gameManager.imgItem = gameManager.imgItem5;
				gameManager.orginPos = gameManager.imgItem.transform.position;
				gameManager.touchState = TouchState.kStateTouchUseItem5;
				gameManager.tutState++;
				gameManager.tutItem.GetComponent<Animator>().SetBool("isActive",false);
				gameManager.SetupTutType(TutItemType.kTutTypeDuc);
				audioButton.Play ();
				return;
			}else{
				return;
			}
		}
		if (gameState == GameState.kStatePlaying || gameState == GameState.kStateUsingItem) {
			if(gameManager.touchState == TouchState.kStateTouchNormal){
				if(gameManager.numItem5 > 0){
					gameManager.imgItem5.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
					gameManager.imgItem = gameManager.imgItem5;
					gameManager.orginPos = gameManager.imgItem.transform.position;
					gameManager.touchState = TouchState.kStateTouchUseItem5;
				}else{
					PlayerPrefs.SetInt("SHOPBUY",5);
					gameManager.ShowDiagShop(false);
				}
			}
			else if(gameManager.touchState == TouchState.kStateTouchUseItem5){
				gameManager.imgItem5.transform.localScale = new Vector3(0.0f,1.0f,0.0f);
				gameManager.imgItem.transform.position = gameManager.orginPos;
				gameManager.touchState = TouchState.kStateTouchNormal;
				gameManager.gameState = GameState.kStatePlaying;
			}
			else if(gameManager.touchState == TouchState.kStateTouchUseItem2 || gameManager.touchState == TouchState.kStateTouchUseItem1 ||
			        gameManager.touchState == TouchState.kStateTouchUseItem3 || gameManager.touchState == TouchState.kStateTouchUseItem4){
				if(gameManager.numItem5 > 0){
					gameManager.imgItem5.transform.localScale = new Vector3(1.0f,1.0f,0.0f);
					gameManager.imgItem.transform.localScale = new Vector3(0.0f,1.0f,0.0f);
					gameManager.imgItem = gameManager.imgItem5;
					gameManager.orginPos = gameManager.imgItem.transform.position;
					gameManager.touchState = TouchState.kStateTouchUseItem5;
				}else{
					PlayerPrefs.SetInt("SHOPBUY",5);
					gameManager.ShowDiagShop(false);
				}
			}
			audioButton.Play ();
		}
	}

	/// <summary>
	/// An object tagged DBManager must exist. The null check only covers a tagged object that has
	/// no SimpleSQLManager on it.
	/// </summary>
	public void PressedStart(){
		SimpleSQLManager dbManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<SimpleSQLManager>();
		if (dbManager != null) {
			dbManager.Close();
		}
		Application.LoadLevel ("LevelScene");
	}
	public void PressedShop(){
		SimpleSQLManager dbManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<SimpleSQLManager>();
		if (dbManager != null) {
			dbManager.Close();
		}
		audioButton.Play ();
		Application.LoadLevel ("ShopScene");
	}

	/// <summary>
	/// Reloads the current scene. Time.timeScale is global and outlives scene loads, so a 0 left by
	/// the pause popup is reset to 1 first.
	/// </summary>
	public void PressedReplay(){
		SimpleSQLManager dbManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<SimpleSQLManager>();
		if (dbManager != null) {
			dbManager.Close();
		}
		audioButton.Play ();
		string tempName = Application.loadedLevelName;
		gameManager.isSetting = false;
		Time.timeScale = 1.0f;
		Application.LoadLevel (tempName);
	}

	public void PressedBackInShop(){
		SimpleSQLManager dbManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<SimpleSQLManager>();
		if (dbManager != null) {
			dbManager.Close();
		}
		audioButton.Play ();
		Application.LoadLevel ("MenuScene");
	}

	public void PressedPlay(){
		SimpleSQLManager dbManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<SimpleSQLManager>();
		if (dbManager != null) {
			dbManager.Close();
		}
		audioButton.Play ();
		Application.LoadLevel ("GameScene");
	}

	public void PressedExit(){
		// Opens only during normal play and not while another dialog has set isSetting, so the
		// toggle below always turns isSetting on.
		if (gameManager.isSetting || gameManager.gameState != GameState.kStatePlaying) {
			return;
		}
		audioButton.Play ();
		gameManager.isSetting = !gameManager.isSetting;
		// A time scale of 0 freezes time-based updates until PressedResume or PressedQuit sets it
		// back to 1.
		Time.timeScale = 0.0f;
		pExit.SetActive (true);

	}

	/// <summary>
	/// Closes the tutorial panel and returns to normal play.
	/// </summary>
	public void PressedExitInTUT(){
		gameManager.isSetting = false;
		gameManager.gameState = GameState.kStatePlaying;
		pTUT.SetActive (false);
		audioButton.Play ();
	}

	//----Exit popup----
	public void PressedQuit(){
		SimpleSQLManager dbManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<SimpleSQLManager>();
		if (dbManager != null) {
			dbManager.Close();
		}
		audioButton.Play ();
		// Restored before leaving, because the exit popup paused time.
		Time.timeScale = 1.0f;
		Application.LoadLevel ("MapScene");
	}

	public void PressedResume(){
		gameManager.isSetting = false;
		Time.timeScale = 1.0f;
		audioButton.Play ();
		pExit.SetActive(false);
	}

	/// <summary>
	/// Closing the lightning dialog clears itmLightingOff on its Animator and moves the game into
	/// the lightning-skill state.
	/// </summary>
	public void PressedExitInDiagLighting(){
		pTUT.SetActive (false);
		audioButton.Play ();
		Animator a = gameManager.itmLighting.GetComponent<Animator>();
		a.SetBool ("itmLightingOff", false);
		gameManager.gameState = GameState.kStateSkillLighting;
	}

	/// <summary>
	/// Declining the out-of-moves dialog ends the game as a loss: isSetting blocks input, then the
	/// lose music and the popup start.
	/// </summary>
	public void PressedExitInDiagMove(){
		audioButton.Play ();
		gameManager.panelShop.SetActive (false);
		gameManager.isSetting = true;
		gameManager.gameState = GameState.kStateLosing;
		gameManager.PlayLoseMusic ();
		gameManager.ShowPopUp ();
	}

	/// <summary>
	/// Closes the shop dialog and clears isSetting so input resumes.
	/// </summary>
	public void PressedEndInShopDiag(){
		audioButton.Play ();
		gameManager.panelShop.SetActive (false);
		gameManager.isSetting = false;
	}
	
	/// <summary>
	/// Opens the shop through GameManager.ShowShop.
	/// </summary>
	public void PressedPlayOn(){
		audioButton.Play ();
		gameManager.ShowShop ();
	}
	
}

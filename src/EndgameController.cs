/*
 * Runs the end-of-level popup. Awake shows ads and caches the score labels, the game manager, and
 * the map's star thresholds. SetupPopup then writes the level's high score, star count and unlock
 * progress to PlayerPrefs and shows the win or lose popup, revealing stars one per second in a
 * coroutine. The Replay, Home and Next handlers close the SQL database before loading another
 * scene. While the not-enough-stars message is shown (isShowMsg), Replay, Home, Next and share do
 * nothing. ShowMessege and PressedReturn hide and restore the same objects, so they must stay
 * paired.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleSQL;

public class EndgameController : MonoBehaviour {

	public GameObject winPopup;

	public GameObject losePopup;

	public GameObject gScore;

	private UILabel lblScore;

	private UILabel lblHighScore;
	
	private GameManager gm;
	
	private MapCreator creator;

	public AudioSource audioPop;

	public GameObject[] lsParticle;

	public GameObject[] lsStar;

	/// <summary>
	/// Score thresholds for one, two and three stars; SetupPopup reads indices 0 to 2, so at least
	/// three entries are needed.
	/// </summary>
	public List<int> lsPointStar;

	/// <summary>
	/// Set by ShowMessege and cleared only by PressedReturn.
	/// </summary>
	private bool isShowMsg = false;

	public UILabel lblMsg;

	public Transform pMessege;

	public Camera fxCam;
	
	// Use this for initialization
	void Awake () {

		NewAdmob.Admob.ShowInterstitial();
		NewAdmob.Admob.ShowBanner();

		lblScore = (UILabel)gScore.GetComponent(typeof(UILabel));

		// Expects a sibling object named lblHighScore next to the score label.
		lblHighScore =(UILabel)gScore.transform.parent.FindChild("lblHighScore").GetComponent(typeof(UILabel));
			                             
		gm = GameManager.shareManager;

		creator = FindObjectOfType(typeof(MapCreator)) as MapCreator;

		// The list is a reference type, so this shares the creator's list rather than copying it.
		lsPointStar = creator.lsPointStar;

	}

	public void SetupPopup(GameState state){

		int levelPlay = gm.levelPlay; 

		// A missing key reads as 0, so the first positive win score on a level is always saved.
		int highScore  = PlayerPrefs.GetInt("HIGHSCORELEVEL_"+levelPlay);

		if(highScore < gm.winScore){
			highScore = gm.winScore;
			PlayerPrefs.SetInt("HIGHSCORELEVEL_"+levelPlay,highScore);
		}


		lblScore.text = ""+gm.winScore;

		lblHighScore.text = ""+highScore;
		
		if(state == GameState.kStateWinning){
			
			winPopup.SetActive(true);
			losePopup.SetActive(false);
			lsParticle[0].SetActive(true);
			
			WinningState wState = WinningState.kStateNone;

			// Each threshold the score reaches moves wState one step; with thresholds 100, 200,
			// 300 a score of 250 moves it two steps past kStateNone.
			for(int i = 0;i<3;i++){
				if(gm.winScore >= lsPointStar[i]){
					wState ++;
				}
			}

			int levelCompleted = PlayerPrefs.GetInt("LEVELCOMPLETED");

			int previousStar = PlayerPrefs.GetInt("LEVEL"+levelPlay+"_STAR");

			// Stars are saved only when they improve. STARPURCHASE grows by the full new count, so
			// going from 1 to 3 stars adds 3.
			if( wState > (WinningState)previousStar){
				PlayerPrefs.SetInt("LEVEL"+levelPlay+"_STAR",(int)wState);
				PlayerPrefs.SetInt("STARPURCHASE",PlayerPrefs.GetInt("STARPURCHASE") + (int)wState );
			}

			int starRequire = creator.starRequire;

			int newLevelSave = PlayerPrefs.GetInt("NEWLEVEL");

			int totalStar = 0;

			// This is a first clear beyond the highest completed level. The code records it, sums
			// the saved stars over levels 1 to levelPlay, and unlocks the next level if the total
			// reaches the map's starRequire.
			if(levelPlay > levelCompleted){
				levelCompleted = levelPlay;
				PlayerPrefs.SetInt("LEVELCOMPLETED",levelPlay);
				
				totalStar = 0;
				
				for(int i =1; i <= levelCompleted;i++){
					totalStar += PlayerPrefs.GetInt("LEVEL"+i+"_STAR");
				}
				
				if(totalStar >= starRequire){
					PlayerPrefs.SetInt("NEWLEVEL", levelPlay + 1);
					CheckLevelLocked(levelPlay + 1);
				}

			}else{
				totalStar = 0;
				
				for(int i = 1; i <= levelCompleted;i++){
					totalStar += PlayerPrefs.GetInt("LEVEL"+i+"_STAR");
				}
				
				// On a replay, the next level is unlocked only while NEWLEVEL still equals the
				// highest completed level and the summed stars meet the requirement.
				if(newLevelSave == levelCompleted && totalStar >= starRequire){
					 
					PlayerPrefs.SetInt("NEWLEVEL", newLevelSave + 1);
					CheckLevelLocked(newLevelSave + 1);
				}
				
				
			}
				
				// Written on every win as the sum of stars over levels 1 to levelCompleted.
				PlayerPrefs.SetInt("TOTALSTAR",totalStar);
			

			// A win with no stars starts no animation.
			if(wState != WinningState.kStateNone){
				StartCoroutine(SetupStar(wState));
			}
			
		}else{
			winPopup.SetActive(false);
			losePopup.SetActive(true);
			lsParticle[1].SetActive(true);
		}

	}

	
	IEnumerator SetupStar(WinningState starState){
		// Each star becomes visible by clearing its Animator's invisible flag, one per second;
		// lsStar needs at least as many entries as stars won.
		for(int i =0;i < (int)starState;i++){
			
			GameObject star = lsStar[i];
			
			Animator anim = star.GetComponent<Animator>();
			anim.SetBool("invisible",false);
			
			yield return new WaitForSeconds(1.0f);
		}
	}

	public void PlayPopupMusic(){
		if(audioPop != null){
			audioPop.Play();
		}
	}

	public void PressedReplay(){
		if(isShowMsg){
			return;
		}

		NewAdmob.Admob.HideBanner();

		// Needs an object tagged DBManager in the scene; the null check covers only a missing
		// component.
		SimpleSQLManager sqlDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<SimpleSQLManager>();
		if(sqlDB != null){
			sqlDB.Close();
		}
		string levelToLoad = Application.loadedLevelName;

		Application.LoadLevel(levelToLoad);
	}

	public void PressedHome(){
		if(isShowMsg){
			return;
		}

		SimpleSQLManager sqlDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<SimpleSQLManager>();
		if(sqlDB != null){
			sqlDB.Close();
		}

		Application.LoadLevel("MapScene");
	}

	public void PressedNext(){
		if(isShowMsg){
			return;
		}

		NewAdmob.Admob.HideBanner();

		SimpleSQLManager sqlDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<SimpleSQLManager>();
		if(sqlDB != null){
			sqlDB.Close();
		}


		int newLevel = PlayerPrefs.GetInt("NEWLEVEL");

		// The next level is blocked when it is past NEWLEVEL. The message appears only for the
		// listed gate levels; for any other blocked level the tap does nothing.
		int nextToLevel =  PlayerPrefs.GetInt("LEVELPLAY") + 1;
		
		if(nextToLevel > newLevel){
			
			if(nextToLevel == 6 || nextToLevel == 11 || nextToLevel == 16 || nextToLevel == 21 || nextToLevel == 26 ||
			   nextToLevel == 31 || nextToLevel == 36 || nextToLevel== 41 || nextToLevel == 46 || nextToLevel == 50){
				ShowMessege();
			}
		}else{

			// The chosen level is stored, the unlock flag is cleared, and play continues through
			// LoadingScene.
			PlayerPrefs.SetInt("LEVELPLAY",nextToLevel);
			
			PlayerPrefs.SetInt("unlock",0);
			
			Application.LoadLevel("LoadingScene");

		}
		
	}

	void ShowMessege(){
		
		lblMsg.text = "Not enough Stars to unlock this level";
		
		pMessege.gameObject.SetActive(true);
		
		isShowMsg = true;

		// The effects camera is switched off while the message shows. The water scene also
		// disables its extra cameras and labels and hides pEndgame and pItems by scaling them to
		// zero.
		fxCam.enabled = false;
		
		string levelToLoad = Application.loadedLevelName;

		if(levelToLoad == "GameScene_TimeWater"){

			GameObject.Find("CameraWater").GetComponent<Camera>().enabled = false;

			GameObject.Find("CameraFX").GetComponent<Camera>().enabled = false;

			GameObject.Find("lblRow").GetComponent<UILabel>().enabled = false;

			GameObject.Find("lblItem1").GetComponent<UILabel>().enabled = false;

			GameObject.Find("lblItem2").GetComponent<UILabel>().enabled = false;

			GameObject.Find("lblItem3").GetComponent<UILabel>().enabled = false;

			GameObject.Find("lblItem4").GetComponent<UILabel>().enabled = false;

			GameObject.Find("lblItem5").GetComponent<UILabel>().enabled = false;



			GameObject.Find("pEndgame").transform.localScale = Vector3.zero;

			GameObject.Find("pItems").transform.localScale = Vector3.zero;
			
		}

	}

	public void PressedReturn(){
		
		isShowMsg = false;
		
		pMessege.gameObject.SetActive(false);

		fxCam.enabled = true;
		
		string levelToLoad = Application.loadedLevelName;

		if(levelToLoad == "GameScene_TimeWater"){

			GameObject.Find("CameraWater").GetComponent<Camera>().enabled = true;
			
			GameObject.Find("CameraFX").GetComponent<Camera>().enabled = true;
			
			GameObject.Find("lblRow").GetComponent<UILabel>().enabled = true;
			
			GameObject.Find("lblItem1").GetComponent<UILabel>().enabled = true;
			
			GameObject.Find("lblItem2").GetComponent<UILabel>().enabled = true;
			
			GameObject.Find("lblItem3").GetComponent<UILabel>().enabled = true;
			
			GameObject.Find("lblItem4").GetComponent<UILabel>().enabled = true;
			
			GameObject.Find("lblItem5").GetComponent<UILabel>().enabled = true;
			
			// Restoring to unit scale assumes these panels normally have scale 1.
			GameObject.Find("pEndgame").transform.localScale = new Vector3(1f,1f,1f);
			
			GameObject.Find("pItems").transform.localScale = new Vector3(1f,1f,1f);

		
		}
	}

	void CheckLevelLocked(int level){
		// These are the same gate levels PressedNext checks; when one of them is newly unlocked,
		// the unlock flag is set to 1.
		if(level == 6 || level == 11 || level == 16 || level == 21 || level == 26 ||
		   level == 31 || level == 36 || level== 41 || level == 46 || level == 50){
			PlayerPrefs.SetInt("unlock" , 1);
		}
	}

	public void PressedShareImage(){
		
		if(isShowMsg){
			return;
		}

		// Only runs on Android and iOS. When logged out, this tap only requests a login, and
		// posting needs a later tap.
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if( SPFacebook.instance.IsLoggedIn ) {
				PostScreenShot();
			} else {
				SPFacebook.instance.Login("email,publish_actions");
			}
		} 
	}


	#region internal

	// get ScreenShot
	void PostScreenShot() {
		StartCoroutine(PostScreenshot());
	}

	private IEnumerator PostScreenshot() {

		// Waiting for the end of the frame lets ReadPixels capture the fully rendered screen.
		yield return new WaitForEndOfFrame();

		int width = Screen.width;
		int height =Screen.height;

		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		
		tex.ReadPixels( new Rect( 0, 0, width, height), 0, 0);
		tex.Apply();
		SPShareUtility.FacebookShare("My app ScreenShot", tex);
		// Frees the texture that each screenshot allocates.
		Destroy(tex);

	}


	#endregion

}

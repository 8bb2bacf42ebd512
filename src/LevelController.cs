/*
 * Sets up one level button on the map from saved progress and handles a press on it. Start reads
 * the newest open level and the last completed level from PlayerPrefs and gives the button one of
 * three looks: locked, current, or completed with its earned stars. Levels 6, 11, 16 and so on up
 * to 46, plus 50, also show a star requirement, taken from the list that MapController copies from
 * DBManager. PressedLevel uses MapController's shared isPressedLevel flag so that only one press
 * is acted on. It then either asks MapController for a lock message, or saves the chosen level and
 * scroll position and loads the loading scene after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelController : MonoBehaviour
{
    /// <summary>
    /// Number of this button, compared with the saved progress throughout Start and PressedLevel.
    /// </summary>
    public int level;
	
	/// <summary>
	/// Last completed level; together with newLevel it tells whether this button is the current,
	/// unplayed one.
	/// </summary>
	private int levelCompleted;
	
	private int newLevel;
	
	private UIButton currButton;
	
	private GameObject imgCurrLevel;
	
	private UILabel lblLevel;
	
	/// <summary>
	/// Star display animator: Start sets State 0 for locked and current buttons and State 1 for
	/// completed ones, and PressedLevel sets State 2.
	/// </summary>
	private Animator starAnimator;

    private UILabel lblStarReq;

    private UILabel lblStarTot;

    private Transform tLock;

    public AudioSource audioButton;


	private MapController mapController;

    /// <summary>
    /// Star sprites shared through MapController: entries 0 to 2 are drawn for unearned star slots
    /// 1 to 3, and entries 3 to 5 for earned ones.
    /// </summary>
    private Sprite[] lsStarSprite;

    private List<StarRequireUnlock> lsStarReq;

    // Use this for initialization
    void Start ()
	{

        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so on a fresh install no
        // level counts as completed.
        this.levelCompleted = PlayerPrefs.GetInt("LEVELCOMPLETED");

		newLevel = PlayerPrefs.GetInt("NEWLEVEL");
		
		// On first run no level is saved, so level 1 becomes the open level and is stored for the
		// other scenes.
		if (newLevel == 0)
		{
			newLevel = 1;
			
			PlayerPrefs.SetInt("NEWLEVEL", 1);
		}

        currButton = (UIButton)GetComponent(typeof(UIButton));

        imgCurrLevel = GameObject.Find("imgCurrLevel");

        lblLevel = (UILabel)transform.FindChild("lblLevel").GetComponent(typeof(UILabel));

        lblStarReq = (UILabel)transform.FindChild("lblStarReq").GetComponent(typeof(UILabel));

        lblStarTot = (UILabel)transform.FindChild("lblStarTotal").GetComponent(typeof(UILabel));

		starAnimator = (Animator)transform.FindChild("star").GetComponent(typeof(Animator));

        // MapController fills its requirement list in Awake, and Unity runs Awake before Start for
        // objects loaded together, so the list is ready here.
        mapController = FindObjectOfType<MapController>();

        this.lsStarSprite = this.mapController.lsStarSprite;

        this.lsStarReq = this.mapController.lsStarReq;

        tLock = transform.FindChild("lock");

        int totalStar = PlayerPrefs.GetInt("TOTALSTAR");

        this.lblStarTot.text = "" + totalStar;

        int starRequire = 0;

        int currIndex = 0;

        // Maps each star-gated level to its index in lsStarReq: levels 6 to 46 in steps of 5 give
        // (level - 6) / 5, and level 50 gives 9. For example, level 21 gives index 3.
        if (level == 6)
        {

            currIndex = 0;


        }
        else if (level == 11)
        {
            currIndex = 1;

        }
        else if (level == 16)
        {
            currIndex = 2;

        }
       else if (level == 21)
        {
            currIndex = 3;

        }
        else if (level == 26)
        {
            currIndex = 4;

        }
        else if (level == 31)
        {
            currIndex = 5;

        }
        else if(level == 36)
        {
            currIndex = 6;

        }
        else if (level == 41)
        {
            currIndex = 7;

        }
        else if (level == 46)
        {
            currIndex = 8;

        }
        else if (level == 50)
        {
            currIndex = 9;

        }

        

        // Only gated levels keep the requirement and total labels; on other buttons both labels
        // are hidden and starRequire stays 0.
        if (level == 6 || level == 11 || level == 16 || level == 21 || level == 26 || level == 31 || level == 36 || level == 41|| level == 46 || level == 50)
        {

            starRequire = lsStarReq[currIndex].Star;
        }

        else
        {

            lblStarReq.gameObject.SetActive(false);

            lblStarTot.gameObject.SetActive(false);
        }

        

        // The two labels read as a fraction: a saved total of 12 and a requirement of 15 show as
        // 12 and "/ 15".
        this.lblStarReq.text="/ " + starRequire;
       

        // Locked branch: setting the label's x scale to 0 hides the number while the lock stays
        // shown.
        if (level > newLevel)
		{

            currButton.isEnabled=true;
			
			lblLevel.transform.localScale = new Vector3(0, 1, 1);

			starAnimator.SetInteger("State", 0);

        }
		
		else
		{

					
			// Unlocked buttons show their number and hide the lock and both star labels.
			lblLevel.text = "" + level;

            this.lblStarTot.gameObject.SetActive(false);

            this.lblStarReq.gameObject.SetActive(false);

            tLock.gameObject.SetActive(false);

            // Current branch: this is the newest open level and it has not been completed yet.
            if (level == newLevel && newLevel != levelCompleted)
			{

                if (level == 6 || level == 11 || level == 16 || level == 21 || level == 26 || level == 31 || level == 36 || level == 41 || level == 46 || level == 50)
                {
                   
                    // While the saved unlock flag is 1, the current gated button plays the
                    // cloud-off and unlocking animations. PressedLevel resets the flag to 0, so
                    // these animations stop repeating once a level is chosen.
                    int unLock = PlayerPrefs.GetInt("unlock");

                    if (unLock == 1)
                    {

                        CloudController cloud = FindObjectOfType<CloudController>();

                        cloud.RunAnimationCloudOff(level);

                        tLock.gameObject.SetActive(true);

                        Animator anim = tLock.GetComponent<Animator>();

                        anim.SetBool("isLocked", false);
                    }
                   
                }

                // Places the current-level marker 100 units above this button.
                Vector3 p = transform.localPosition;

				imgCurrLevel.transform.localPosition = new Vector3(p.x, p.y + 100, 1);
					
				starAnimator.SetInteger("State", 0);

            }

            else
            {

                // Completed branch: the saved star count for this level decides which sprite each
                // of the three star slots gets.
                int starPerLevel = PlayerPrefs.GetInt("LEVEL" + level + "_STAR");

				
                Transform spStar = transform.FindChild("star");
					
				
				for (int j = 1; j <= 3; j++)
				{
					Transform t = spStar.FindChild("star" + j);
					
					SpriteRenderer starRenderer = (SpriteRenderer)t.GetComponent(typeof(SpriteRenderer));
					
					// Slots past the earned count get unearned sprites. With 2 stars, slots 1 and
					// 2 get sprites 3 and 4, and slot 3 gets sprite 2.
					if (j > starPerLevel)
					{
                        if (j == 1)
                        {
                            starRenderer.sprite = lsStarSprite[0];
                        }
                        else if (j == 2)
                        {
                            starRenderer.sprite = lsStarSprite[1];
                        }

                        else if (j == 3)
                        {
                            starRenderer.sprite = lsStarSprite[2];
                        }
                        else
                        {
                            Debug.Log("NULL STAR!");
                        }

					}
					
					else
					{

                        if (j == 1)
                        {
                            starRenderer.sprite = lsStarSprite[3];
                        }
                        else if (j == 2)
                        {
                            starRenderer.sprite = lsStarSprite[4];
                        }

                        else if (j == 3)
                        {
                            starRenderer.sprite = lsStarSprite[5];
                        }
                        else
                        {
                            Debug.Log("NULL STAR!");
                        }
						
					}

                }
						
					
				starAnimator.SetInteger("State", 1);

	
					// When the newest level is also the completed one, there is no unplayed
					// current level, so every unlocked button moves the marker above itself; the
					// button whose Start runs last decides where it stays.
					if (newLevel == levelCompleted)
					{

                        Vector3 p = transform.localPosition;
						
						imgCurrLevel.transform.localPosition = new Vector3(p.x, p.y + 100, 1);

                    }		
				
				
			}

            // The sprite follows the same level ranges that pick the game scene and play mode: up
            // to 19 is normal except level 7 (worm), 20 to 25 is worm, 26 to 36 is flood, 37 to 45
            // is frozen, and 46 to 50 is normal.
            currButton.isEnabled = true;

            if (level <= 16)
            {

                currButton.normalSprite = "normal";

                if (level == 7)
                {
                    currButton.normalSprite = "worm";
                }
            }
            else if (level <= 19)
            {

                currButton.normalSprite = "normal";
            }
            else if (level <= 25)
            {

                currButton.normalSprite = "worm";
            }
            else if (level <= 35)
            {

                currButton.normalSprite = "flood";
            }
            else if (level == 36)
            {

                currButton.normalSprite = "flood";
            }

           
            else if (level <= 45)
            {
                currButton.normalSprite = "frozen";
            }

            else if (level <= 50)
            {
                currButton.normalSprite = "normal";
            }

            else
            {
                Debug.Log("Invalid level!!!");
            }

		}
		
		// Replaces any audio source assigned in the inspector with the one on the parent object.
		audioButton = transform.parent.GetComponent<AudioSource>();


    }
	
	/// <summary>
	/// Returns at once while MapController's shared flag is set, so after one press all other
	/// buttons are ignored.
	/// </summary>
	public void PressedLevel()
	{

        if (mapController.isPressedLevel)
        {
            return;
        }

		if (audioButton != null)
		{
			audioButton.Play();
		}

        // Only MapController.CloseMessege clears this flag. On the play path it stays set, so
        // further presses are ignored until the scene changes.
        mapController.isPressedLevel = true;

        // A locked gated level shows the not-enough-stars message (code 1); any other locked level
        // shows the not-unlocked message (code 0).
        if (level > newLevel)
		{
            if (level == 6 || level == 11 || level == 16 || level == 21 || level == 26 || level == 31 || level == 36 || level == 41 || level == 46 || level == 50)
            {
                mapController.ShowMessege(1);
            }

            else
            {
                mapController.ShowMessege(0);
            }

            return;

		}
		
		// Replaying a level other than the newest one switches its star display to State 2.
		if (level != newLevel)
		{
			starAnimator.SetInteger("State", 2);
		}
		
		Vector3 p = transform.localPosition;
		
		imgCurrLevel.transform.localPosition = new Vector3(p.x, p.y + 100, 1);
		
		// LoadingController reads LEVELPLAY to choose the game scene. Clearing the unlock flag
		// stops the unlock animation from playing again.
		PlayerPrefs.SetInt("LEVELPLAY", level);

        PlayerPrefs.SetInt("unlock", 0);

        // MapController.UpdateScroolBar reads this saved position back when the map scene opens
        // again.
        GameObject scroolView = FindObjectOfType<UIScrollView>().gameObject;

        PlayerPrefs.SetFloat("ScroolX", scroolView.transform.position.x);

        PlayerPrefs.SetFloat("ScroolY", scroolView.transform.position.y);

		StartCoroutine(LoadSceneWithDelayTime());
		
	}

	/// <summary>
	/// Delays the scene switch by 1.5 seconds, during which the click sound and star animation
	/// started in PressedLevel can run.
	/// </summary>
	IEnumerator LoadSceneWithDelayTime()
	{
		yield return new WaitForSeconds(1.5f);
		

        Application.LoadLevel("LoadingScene");
	}
}

/*
 * Runs the level map scene. It holds the star requirement list and star sprites that each
 * LevelController reads, restores the saved scroll position, and shows the collected star total.
 * It also handles the shop button, the Escape key and the locked-level message panel.
 * isPressedLevel is shared with the level buttons: a button sets it on a press, and CloseMessege
 * clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapController : MonoBehaviour
{
	
	public DBManager dbManager;

    public List<StarRequireUnlock> lsStarReq;

	public GameObject gMoney;

    public UILabel lblStar;

    public Sprite[] lsStarSprite;

    public UIScrollView scroolBar;

    public AudioSource audioButton;

    public bool isPressedLevel;

    public UIPanel pMessege;

    public UILabel lblMsg;
   
    void Awake()
    {
        // Runs in Awake so the list is ready before the level buttons read it in their Start.
        dbManager = DBManager.shareManager;

        this.lsStarReq = dbManager.lsRequire;

    }

    // Use this for initialization
    void Start()
    {
        this.UpdateScroolBar();

        this.UpdateMoney();

    }

    private void UpdateScroolBar()
    {

        // GetFloat returns 0 for keys that were never saved, so on a first visit the scroll view
        // receives the origin.
        float scroolX = PlayerPrefs.GetFloat("ScroolX");

        float scroolY = PlayerPrefs.GetFloat("ScroolY");

        Vector3 pos = new Vector3(scroolX, scroolY, 1);

        scroolBar.MoveAbsolute(pos);
    }

	public void UpdateMoney()
	{

        int totalRecord = 0;

        // Sums the saved stars for levels 1 through LEVELCOMPLETED. For example, 3 completed
        // levels holding 3, 2 and 1 stars show 6; with no completed level the loop does not run
        // and the label shows 0.
        int currRow = PlayerPrefs.GetInt("LEVELCOMPLETED");

        for (int i = 1; i <= currRow; i++)
        {
            totalRecord += PlayerPrefs.GetInt("LEVEL" + i + "_STAR");
        
        }

        this.lblStar.text = "" + totalRecord;
    }
	
	// Update is called once per frame
	void Update()
	{
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{

            Application.LoadLevel("HomeScene");
            
            return;
			
		}
	}
	
	
	public void PressedShop()
	{
		
		if(audioButton!=null)
		{
			
			audioButton.Play();
			
		}	
		
		PlayerPrefs.SetInt("isPlaying", 0);

        Application.LoadLevel("ShopScene");
	}


    /// <summary>
    /// Code 0 means the level is not reached yet; any other code means there are not enough stars.
    /// </summary>
    public void ShowMessege(int iMsg)
    {
        if (iMsg == 0)
        {
            this.lblMsg.text = "Not unlock yet";
        }
        else
        {
            this.lblMsg.text = "Not enough Stars to unlock this level";
        }

        this.pMessege.gameObject.SetActive(true);

    }

    public void CloseMessege()
    {
        this.pMessege.gameObject.SetActive(false);

        this.isPressedLevel = false;
    }
}

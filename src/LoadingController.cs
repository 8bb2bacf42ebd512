/*
 * Picks the game scene for the saved level and loads it asynchronously, showing progress on a
 * slider. Start runs as a coroutine that begins the load, and Update copies the operation's
 * progress into the bar each frame until it finishes.
 */
using UnityEngine;
using System.Collections;

public class LoadingController : MonoBehaviour
{
	public UISlider loadingBar;

    /// <summary>
    /// Null until Start begins the load, which is why Update checks it first.
    /// </summary>
    private AsyncOperation async;


    IEnumerator Start()
    {

        Debug.Log("BEGIN LOADING");

        int level = PlayerPrefs.GetInt("LEVELPLAY");

        string sceneName = string.Empty;


        // Ranges match the map's button sprites: 26 to 36 use the time-water scene, 37 to 45 the
        // frozen scene, and the rest up to 50 the standard scene. Above 50 the name stays empty.
        if (level <= 25)
        {

            sceneName = "GameScene";

        }
        else if(level <=35)
        {
            sceneName = "GameScene_TimeWater";

        }

        else if (level == 36)
        {

            sceneName = "GameScene_TimeWater";
        }

        else if (level <= 45)
        {
            sceneName = "GameScene_Frozen";

        }
        else if(level<=50)
        {

            sceneName = "GameScene";
        }

        else
        {
            Debug.Log("Invalid level!!!");
        }

        async = Application.LoadLevelAsync(sceneName);
        yield return 0;
    }

   

    void Update()
    {

        Debug.Log("BEGIN UPDATE!");

        if (async != null)
        {
            Debug.Log("async not null!");

            if (!async.isDone)
            {
                Debug.Log("Loading...!");

                	loadingBar.value = async.progress;
            }

        }
        else
        {
            Debug.Log("Async is null!");
        }
        
    }

}

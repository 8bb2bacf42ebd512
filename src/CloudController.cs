/*
 * Hides or unlocks the map clouds that cover level groups. lsCloud is indexed by group: index 0
 * covers level 6, each next index is 5 levels later up to index 8 at 46, and index 9 covers 50.
 * Start hides clouds from saved progress, and RunAnimationCloudOff animates a single cloud away.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudController : MonoBehaviour {
	public List<Transform> lsCloud;
	// Use this for initialization
	void Start () {
		RemoveCloud ();
	}

	/// <summary>
	/// A level not in the list logs a message and falls back to index 0, so cloud 0 is animated.
	/// </summary>
	public void RunAnimationCloudOff(int levelLock){
		int index = 0;
		if (levelLock == 6) {
			index = 0;
		}
		else if(levelLock == 11){
			index = 1;
		}
		else if(levelLock == 16){
			index = 2;
		}
		else if(levelLock == 21){
			index = 3;
		}
		else if(levelLock == 26){
			index = 4;
		}
		else if(levelLock == 31){
			index = 5;
		}
		else if(levelLock == 36){
			index = 6;
		}
		else if(levelLock == 41){
			index = 7;
		}
		else if(levelLock == 46){
			index = 8;
		}
		else if(levelLock == 50){
			index = 9;
		}
		else{
			Debug.Log ("INVALID LEVEL LOCK!");
		}
		Animator anim = lsCloud [index].GetComponent<Animator> ();
		anim.SetBool ("isLocked", false);
	}

	public void RemoveCloud(){
		// GetInt returns 0 for a missing key, so with no saved progress nothing is hidden.
		int LevelCurrent = PlayerPrefs.GetInt ("NEWLEVEL");
		int unlock = PlayerPrefs.GetInt ("unlock");
		// Example: NEWLEVEL 23 with unlock 0 gives maxIndex 3, hiding clouds 0 to 3; with unlock
		// set it gives 2. For levels 6 to 10 with unlock set, and below 6, maxIndex stays -1.
		int maxIndex = -1;
		if (LevelCurrent >= 50) {
			if (unlock == 0) {
				maxIndex = 9;
			} else {
				maxIndex = 8;
			}
		}else if (LevelCurrent >= 46) {
			if (unlock == 0) {
				maxIndex = 8;
			} else {
				maxIndex = 7;
			}
		}else if (LevelCurrent >= 41) {
			if (unlock == 0) {
				maxIndex = 7;
			} else {
				maxIndex = 6;
			}
		}else if (LevelCurrent >= 36) {
			if (unlock == 0) {
				maxIndex = 6;
			} else {
				maxIndex = 5;
			}
		}else if (LevelCurrent >= 31) {
			if (unlock == 0) {
				maxIndex = 5;
			} else {
				maxIndex = 4;
			}
		}else if (LevelCurrent >= 26) {
			if (unlock == 0) {
				maxIndex = 4;
			} else {
				maxIndex = 3;
			}
		}else if (LevelCurrent >= 21) {
			if (unlock == 0) {
				maxIndex = 3;
			} else {
				maxIndex = 2;
			}
		}else if (LevelCurrent >= 16) {
			if (unlock == 0) {
				maxIndex = 2;
			} else {
				maxIndex = 1;
			}
		}else if (LevelCurrent >= 11) {
			if (unlock == 0) {
				maxIndex = 1;
			} else {
				maxIndex = 0;
			}
		}else if (LevelCurrent >= 6) {
			if (unlock == 0) {
				maxIndex = 0;
			}
		}
		if (maxIndex != -1) {
			// Hides every cloud from index 0 to maxIndex inclusive.
			for(int i = 0; i <= maxIndex; i++){
				lsCloud[i].gameObject.SetActive(false);
			}
		}
	}
}

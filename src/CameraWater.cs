/*
 * Sets this camera's viewport by exact screen ratio. For example, 768x1024 gives 0.75, which uses
 * x 0.12 and width 0.75; any ratio not listed keeps the existing rect.
 */
using UnityEngine;

public class CameraWater : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float w = Screen.width;
		float h = Screen.height;
		float ratio = w/h;
		if (ratio == 0.75f) {
			camera.rect = new Rect(0.12f,0,0.75f,1);
		}
		else if(ratio == 0.666666675f){
			camera.rect = new Rect(0.07f, 0, 0.85f, 1);
		}
		else if(ratio == 0.6f){
			camera.rect = new Rect(0.02f, 0, 0.95f, 1);
		}
		else if(ratio == 0.625f){
			camera.rect = new Rect(0.04f,0,0.92f,1);
		}
		else if(ratio == 0.5625f){
			camera.rect = new Rect(0, 0, 1, 1);
		}
	}
}

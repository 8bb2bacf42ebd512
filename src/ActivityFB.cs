/*
 * On Android and iPhone builds, subscribes to Facebook initialization, starts it when needed, then
 * activates the app once initialization completes.
 */
using UnityEngine;

public class ActivityFB : MonoBehaviour {
	void Awake () {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			// Subscribed before Init is called, so the completion event is not missed.
			SA_Singleton<SPFacebook>.instance.addEventListener("facebook_inited", OnInit);
			if(!SA_Singleton<SPFacebook>.instance.IsInited) {
				SA_Singleton<SPFacebook>.instance.Init();
			}
		}
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Reached only through the "facebook_inited" listener registered in Awake.
	/// </summary>
	void OnInit() {
		FB.ActivateApp();
	}
}

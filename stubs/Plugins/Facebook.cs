// Stand-in for Facebook sign-in and sharing: Init answers "facebook_inited", Login logs the player in, and
// activation and sharing print what they would do. No Facebook service is reached.
using UnityEngine;

public class SPFacebook : SA_Singleton<SPFacebook>
{
	public bool IsInited { get; private set; }
	public bool IsLoggedIn { get; private set; }

	public void Init()
	{
		IsInited = true;
		dispatch("facebook_inited", null);
	}

	public void Login(string scopes)
	{
		IsLoggedIn = true;
		Debug.Log("[facebook] logged in, scopes " + scopes);
	}
}

public static class FB
{
	public static void ActivateApp() { Debug.Log("[facebook] app activated"); }
}

public static class SPShareUtility
{
	public static void FacebookShare(string caption, Texture2D image) { Debug.Log("[facebook] shared '" + caption + "' with a screenshot"); }
}

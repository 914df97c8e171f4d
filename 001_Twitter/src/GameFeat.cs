using UnityEngine;

public class GameFeat : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	private void loadGF(){
		AndroidJavaClass gfAppController = new AndroidJavaClass("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		gfAppController.CallStatic("show",jo);
	}
}

/*
 * When the stored AdEnable flag is 1, calls addInterstitialAd on the current Android activity,
 * passing the publisher id, placement id and 300x250 size constants from DoMobManager.
 */
using UnityEngine;

public class ResultAdManager : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("AdEnable")==1){
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
			DoMobManager domobmanager = GetComponent<DoMobManager>();
			androidJavaObject.Call("addInterstitialAd",new object[] {DoMobManager.PUBLISHER_ID,DoMobManager.InterstitialPPID,DoMobManager.INTERSITIAL_SIZE_300X250});
		}
	}
	// Update is called once per frame
	void Update () {
		
		
	}
}

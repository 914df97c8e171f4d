using UnityEngine;

public class DoMobManager : MonoBehaviour 
{
	public static string INTERSITIAL_SIZE_FULL_SCREEN;
	private AndroidJavaClass jc;
	private AndroidJavaObject jo;

	public static string PUBLISHER_ID="YOUR_DOMOB_PUBLISHER_ID";
	public static  string InlinePPID="YOUR_INLINE_PPID";
	public static string FlexibleInlinePPID="YOUR_FLEXIBLE_INLINE_PPID";
	public static string InterstitialPPID="YOUR_INTERSTITIAL_PPID";
	
	public static string INTERSITIAL_SIZE_300X250="300x250";
	public static string INTERSITIAL_SIZE_600X500="600x500";
	
	public static string INLINE_SIZE_300X250="300x250";
	public static string INLINE_SIZE_320X50="320x50";
	public static string INLINE_SIZE_600X94="600x94";
	public static string INLINE_SIZE_600X500="600x500";
	public static string INLINE_SIZE_728X90="728x90";
	
	
	public static string LOCATION_TOP="isTop";
	public static string LOCATION_BOTTOM="isBottom";
	
	
	void Start () {
		PlayerPrefs.SetInt("AdEnable",1);
		
		if(PlayerPrefs.GetInt("AdEnable")==1){
			Inline();
			InterstitialAdDispStart();
		}
	}
	private void Inline()
	{
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("addBannerAd",PUBLISHER_ID,InlinePPID,INLINE_SIZE_320X50,LOCATION_BOTTOM);
	}
	private void FlexibleDispStart()
	{
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call ("addFlexibleBannerAd", PUBLISHER_ID,FlexibleInlinePPID,LOCATION_BOTTOM);
	}
	public void InterstitialAdDispStart () {
		Debug.Log("Start==InterstitialAdDisp");
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call ("addInterstitialAd",PUBLISHER_ID,InterstitialPPID,INTERSITIAL_SIZE_300X250);
	}

	private void onDomobAdReturned(){
	}
	
	private void onDomobAdOverlayPresented(){
	}
	
	private void onDomobAdOverlayDismissed(){
	}
	
	private void onDomobAdClicked(){
	}
	
	private void onDomobAdFailed(){
	}
	
	private void onDomobLeaveApplication(){
	}
	
	private void onDomobFlexibleAdReturned(){
	}
	
	private void onDomobFlexibleAdOverlayPresented(){
	}
	
	private void onDomobFlexiblAdOverlayDismissed(){
	}
	
	private void onDomobFlexibleAdClicked(){
	}
	
	private void onDomobFlexibleAdFailed(){
	}
	
	private void onDomobFlexibleLeaveApplication(){
	}
	
	
	
	
	
	
	private void onInterstitialAdReady(){
	}
	
	private void onLandingPageOpen(){
	}
	
	private void onLandingPageClose(){
	}
	
	private void onInterstitialAdPresent(){
	}
	
	private void onInterstitialAdDismiss(){
	}
	
	private void onInterstitialAdFailed(){
	}
	
	private void onInterstitialAdLeaveApplication(){
	}
	
	private void onInterstitialAdClicked(){
	}
}

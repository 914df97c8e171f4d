using UnityEngine;

public class AccesCheck : MonoBehaviour {
	private string Url;
	
	private WebViewObject webViewObject;
	
	private static System.Action<string> wr;
	
	void Start () {
		Check();
	}

	private void Check(){

		Url = "http://access-tracker.example/api/access_check_only_a.php?aid=YOUR_APP_ID";

		webViewObject = (new GameObject("webViewObject")).AddComponent<WebViewObject>();
		
		webViewObject.Init(
			cb : (msg) => {
					Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
		webViewObject.LoadURL(Url);
		webViewObject.SetVisibility(true);
		webViewObject.SetMargins(-9999, -9999,9999,9999);



	}

	private void VisibilityOn(){
		webViewObject.SetVisibility(true);

	}

	private void VisibilityOff(){
		webViewObject.SetVisibility(false);
	}
}

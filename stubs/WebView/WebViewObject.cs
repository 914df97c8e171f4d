// Stand-in for unity-webview's WebViewObject: the page is requested over HTTP as WWW does and printed;
// the page's JavaScript never runs here, so the callback is only kept.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> callback;
	bool visible;
	int[] margins;

	public void Init(Action<string> cb)
	{
		callback = cb;
	}

	public void LoadURL(string url)
	{
		Engine.Print("webview: " + url);
		new WWW(url);
	}

	public void SetVisibility(bool v)
	{
		visible = v;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		margins = new[] { left, top, right, bottom };
	}
}

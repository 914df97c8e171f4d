using UnityEngine;

/// <summary>
/// Notification window; LoadXml tells it to show when the settings were fetched recently.
/// </summary>
public class NotificationWindow : MonoBehaviour {

	void NotificationWindowTitle(){
		renderer.enabled = true;
	}
}

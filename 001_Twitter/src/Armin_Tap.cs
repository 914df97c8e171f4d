/*
 * Treats a release over this collider, after the pointer entered it, as a tap: it plays the
 * attached sound, waits 0.6 seconds, then sends Go_Play_View_Stage to MapArea.
 */
using UnityEngine;
using System.Collections;

public class Armin_Tap : MonoBehaviour {
	public GameObject MapArea;
	public bool OnMouse = false;
	public bool OnObj =false;
	
	
	void OnMouseUp(){
		if(OnObj == true){
			StartCoroutine(Go_Play_View_Stage());
		}
		
		OnMouse = false;

	}
	
	void OnMouseDown(){
		OnMouse = true;
	}
	
	void OnMouseEnter(){
		OnObj = true;

	}
	void OnMouseExit(){
		OnObj = false;

	}
	
	
	public IEnumerator Go_Play_View_Stage(){
	
		if(OnObj == true){
			audio.Play();
			yield return new WaitForSeconds(0.6f);
			MapArea.SendMessage("Go_Play_View_Stage");
		}
		
		
	}
	

}

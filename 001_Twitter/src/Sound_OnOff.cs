/*
 * Message handlers that start this object's audio looping or stop it.
 */
using UnityEngine;

public class Sound_OnOff : MonoBehaviour {
	
	void OnSound(){

		audio.loop = true;
		audio.Play();
	}
	
	void OffSound(){
		
		audio.loop = false;
		audio.Stop();
	}
	
	
}

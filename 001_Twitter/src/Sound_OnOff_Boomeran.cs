/*
 * OnSound loops boomeran and OffSound stops it. OnSound2 stops the current clip and plays
 * boomeran2 once.
 */
using UnityEngine;

public class Sound_OnOff_Boomeran : MonoBehaviour{
	
	public AudioClip boomeran;
	public AudioClip boomeran2;
	
	void OnSound(){

		audio.clip = boomeran;
		audio.loop = true;
		audio.Play();
	}
	
	void OffSound(){
		
		audio.loop = false;
		audio.Stop();
	}
	
	void OnSound2(){
		
		audio.Stop();
		audio.clip=boomeran2;
		audio.loop=false;
		audio.Play();
	}
	
}

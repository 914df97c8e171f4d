/*
 * Hides this object and turns off its collider on any collision or on request.
 */
using UnityEngine;

public class Life : MonoBehaviour {

	void OnCollisionEnter(Collision col){
		
		renderer.enabled = false;
		collider.enabled = false;;
	}
	
	void Life_Enabled_False(){
		
		renderer.enabled = false;
		collider.enabled = false;
	}

}

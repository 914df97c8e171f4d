/*
 * Hides this object and turns off its collider on any collision or on request.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	void OnCollisionEnter(Collision col){

		renderer.enabled = false;
		collider.enabled = false;;
	}
	void Bullet_Enabled_False(){

		renderer.enabled = false;
		collider.enabled = false;
	}

}

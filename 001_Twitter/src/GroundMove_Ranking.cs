/*
 * Scrolls linked objects along +z at 10 units per second: the middle one moves, keeping foward 43
 * units ahead and back 43 behind. Once foward passes z 80 it jumps behind back, which becomes
 * middle.
 */
using UnityEngine;

public class GroundMove_Ranking : MonoBehaviour {
	
	public float speed;
	public float currentSpeed;
	public bool middle;
	
	public GameObject foward;
	public GameObject back;
	
	void Start () {
		speed = 10;
		currentSpeed = speed;
	}
	
	void Update () {
		if(middle){
			transform.position += Vector3.forward * currentSpeed * Time.deltaTime;
			foward.transform.position = transform.position + Vector3.forward * 43;
			back.transform.position = transform.position + Vector3.back * 43;
		}
		
		if(foward.transform.position.z > 80){
			foward.transform.position = back.transform.position + Vector3.back * 43;
			middle = false;
			back.SendMessage("ChangeCenter");
		}
	}
	
	void ChangeCenter(){
		middle = true;
	}
}

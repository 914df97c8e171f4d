/*
 * Scrolls linked objects along +z: the middle one moves, keeping foward 18 units ahead and back 18
 * behind. Once foward passes z 36 it jumps behind back, which becomes middle.
 */
using UnityEngine;

public class Ranking_Back : MonoBehaviour {
	
	public float speed;
	public float currentSpeed;
	public bool middle;
	
	public GameObject foward;
	public GameObject back;
	
	void Start () {
		speed = 1.0f;
		// 1 / 2 + 10 gives 10.5 units per second.
		currentSpeed = (speed/2) + 10;
	}
	
	void Update () {
		if(middle){
			transform.position += Vector3.forward * currentSpeed * Time.deltaTime;
			foward.transform.position = transform.position + Vector3.forward * 18;
			back.transform.position = transform.position + Vector3.back * 18;
		}
		
		if(foward.transform.position.z > 36){
			foward.transform.position = back.transform.position + Vector3.back * 18;
			middle = false;
			back.SendMessage("ChangeCenter");
		}
	}
	
	void ChangeCenter(){
		middle = true;
	}
}

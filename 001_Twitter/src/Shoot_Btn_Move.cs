/*
 * Bobs the Shoot_Btn object up and down between 799.50 and 799.53. Start places this object at
 * 799.52, inside that range. Update alternates between rising and falling using up_flg and
 * down_flg, clamping at each end before switching direction.
 */
using UnityEngine;

public class Shoot_Btn_Move : MonoBehaviour
{
	
	public GameObject Shoot;
	public Vector3 MyPos;
	public bool down_flg;
	public float speed;
	public bool up_flg = true;
	
	// Use this for initialization
	void Start ()
	{
		Shoot = GameObject.Find("Shoot_Btn");
		MyPos = transform.position;
		transform.position = new Vector3(MyPos.x, 799.52f, MyPos.z);	
	}
	
	void Update()
	{
		
		if (up_flg){
			if (MyPos.y < 799.53f){
				
				// Speed is 0.001 × 50 = 0.05 units per second, so one 0.03 sweep takes about 0.6 s
				// regardless of frame rate.
				Shoot.transform.position = new Vector3(MyPos.x, MyPos.y + 0.001f * Time.deltaTime * 50f, MyPos.z);
				MyPos = Shoot.transform.position;	
			}
			else{
				Shoot.transform.position = new Vector3(MyPos.x, 799.53f, MyPos.z);
				MyPos = Shoot.transform.position;
				up_flg = false;
				down_flg = true;				
			}
			
		}
		
		if (down_flg){
			
			if (MyPos.y > 799.50f){
				
				Shoot.transform.position = new Vector3(MyPos.x, MyPos.y - 0.001f * Time.deltaTime * 50f, MyPos.z);
				MyPos = transform.position;	
			}
			else{
				// Clamps to the bottom so the motion never drifts below 799.50, then switches back
				// to rising.
				Shoot.transform.position = new Vector3(MyPos.x, 799.50f, MyPos.z);
				MyPos = Shoot.transform.position;
				up_flg = true;
				down_flg = false;					
			}
			
		}	
		
		
	}
	
	
}

/*
 * Fires a shot on click, reports a running shot count to Meter, and fills a row of three gun icons
 * before sending GunFull. Each click hides the button until Shoot_Btn_Enabled_True shows it again.
 * It also forwards the shot to both controllers.
 */
using UnityEngine;

public class Shoot_Btn_Endress : MonoBehaviour {
	public GameObject Manager;
	public GameObject Meter;
	public GameObject Armin_Controller;
	public GameObject Ani_Controller;
	public GameObject Rrepeated_Btn;	
	public GameObject Middle_Back;
	public GameObject Middle_Center;
	public GameObject Middle_Foward;
	public GameObject Tree_Back;
	public GameObject Tree_Center;
	public GameObject Tree_Foward;
	
	public GameObject[] Gun;
	public int currentGun;
	public float time;
	public bool onDisp;
	/// <summary>
	/// Running total of clicks, sent to Meter on each click and reset only by Start.
	/// </summary>
	public int shoot_cnt;
	
	void Start(){
		
		currentGun=0;
		shoot_cnt=0;
	}
	
	void OnMouseDown()
	{
		shoot_cnt++;
		this.Meter.SendMessage("Shoot_Cnt",shoot_cnt);
		audio.Play();
		renderer.enabled=false;
		collider.enabled=false;
		Armin_Controller.SendMessage("GussShot");
		this.Ani_Controller.SendMessage("ShotBtnPush");
		if(currentGun<=2){
			Gun[currentGun].renderer.enabled=true;
			currentGun++;
		}
		// Checked after the increment: the third click lights Gun[2], makes currentGun 3, clears
		// the row and resets the count to 0.
		if(currentGun==3){	
			for(int i=0;i<4;i++){
				Gun[i].renderer.enabled=false;
			}
			this.Manager.SendMessage("GunFull");
			currentGun=0;
		}
	}
	
	void Shoot_Btn_Enabled_True()
	{
		onDisp=true;
		renderer.enabled=true;
		collider.enabled=true;
	}
}

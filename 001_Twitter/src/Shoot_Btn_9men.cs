/*
 * Fires a shot on click and fills a row of four gun icons, reporting GunFull when the fourth is
 * lit. Each click hides the button until Shoot_Btn_Enabled_True brings it back. It also sends
 * GussShot and ShotBtnPush to the controllers. Gun needs at least four entries.
 */
using UnityEngine;

public class Shoot_Btn_9men : MonoBehaviour {
	public GameObject Manager;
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
	
	void Start(){

		currentGun=0;
	}
	
	void OnMouseDown()
	{
		audio.Play();
		renderer.enabled=false;
		collider.enabled=false;
		Armin_Controller.SendMessage("GussShot");
		this.Ani_Controller.SendMessage("ShotBtnPush");
		if(currentGun<=3){
			Gun[currentGun].renderer.enabled=true;
			currentGun++;
		}
		// Checked after the increment: the click lighting Gun[3] makes currentGun 4, so the row
		// empties and GunFull is sent at once.
		if(currentGun==4){	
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

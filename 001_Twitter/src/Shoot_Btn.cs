/*
 * Fires a shot on click and fills a row of five gun icons, reporting GunFull when all five are
 * lit. Each click hides the button until Shoot_Btn_Enabled_True shows it again. It then tells both
 * controllers about the shot and lights Gun[currentGun]. Gun needs at least five entries.
 */
using UnityEngine;

public class Shoot_Btn : MonoBehaviour {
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
		if(currentGun<=4){
			Gun[currentGun].renderer.enabled=true;
			currentGun++;
		}
		// Checked after the increment, so the click that lights Gun[4] takes currentGun to 5 and
		// clears the row on that same click.
		if(currentGun==5){	
			for(int i=0;i<5;i++){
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

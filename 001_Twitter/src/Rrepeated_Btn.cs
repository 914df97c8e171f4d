/*
 * Drives a mash button that other objects show and hide by message and that forwards each press.
 * In normal mode a press plays a sound and tells Helper_Manager Repeated_Plus. In catch mode, set
 * by OnDisplay_Catch, presses go to Ani_Controller instead. Update then runs a timer that triggers
 * damage once it reaches a limit that depends on the scene. OnHidden_Catch clears the mode and
 * timer and tells both controllers to release.
 */
using UnityEngine;

public class Rrepeated_Btn : MonoBehaviour {
	
	public GameObject Helper_Manager;		
	public tk2dSprite Sprite;
	public tk2dSprite SpriteEfect;
	public tk2dSprite SpriteLogo;
	/// <summary>
	/// True only between OnDisplay_Catch and OnHidden_Catch; it selects both the press target and
	/// the timer.
	/// </summary>
	private bool catchattack;
	public GameObject Manager;
	public GameObject Ani_Controller;
	public GameObject Armin_Controller;
	public GameObject Damage_Efect;

	private float time;
	private int timecnt;	
	
	void OnDisplay()
	{
		SpriteEfect.renderer.enabled=true;
		SpriteLogo.renderer.enabled=true;
		renderer.enabled=true;
		collider.enabled=true;
	}
	
	void OnDisplay_Catch()
	{
		SpriteEfect.renderer.enabled=true;
		SpriteLogo.renderer.enabled=true;
		renderer.enabled=true;
		collider.enabled=true;
		catchattack=true;
	}	
	
	void OnHidden()
	{
		SpriteEfect.renderer.enabled=false;
		SpriteLogo.renderer.enabled=false;
		renderer.enabled=false;
		collider.enabled=false;
	}
	void OnHidden_Catch()
	{
		SpriteEfect.renderer.enabled=false;
		SpriteLogo.renderer.enabled=false;
		renderer.enabled=false;
		collider.enabled=false;
		catchattack=false;
		// Resets the timer so the next catch starts counting from zero.
		time=0;
		timecnt=0;
		
		Armin_Controller.SendMessage("Relese");
			this.Ani_Controller.SendMessage("Relese_Zero");
	}	
	
	
	void OnMouseDown()
	{
		if(!catchattack){
			audio.Play();
			this.Helper_Manager.SendMessage("Repeated_Plus");
		}
		else{
			this.Ani_Controller.SendMessage("Repeated_Plus");
		}
		// The press and release swap between renda2 and renda1 and grow the effect and logo from
		// 0.035 to 0.04 scale.
		Sprite.SetSprite("renda2");
		SpriteEfect.scale = new Vector3(0.04f,0.04f,0.035f);
		SpriteLogo.scale = new Vector3(0.04f,0.04f,0.035f);
	}
		
	void OnMouseUp()
	{
		Sprite.SetSprite("renda1");
		SpriteEfect.scale = new Vector3(0.035f,0.035f,0.035f);
		SpriteLogo.scale = new Vector3(0.035f,0.035f,0.035f);
	}
	
	void Update()
	{
		if(catchattack)
		{		
			// Runs at 1.25× real time, so the limit of 5 is reached after 4 s and the limit of 3
			// after 2.4 s.
			time+=Time.deltaTime*1.25f;
			
			timecnt=(int)time;
			// Once reached, these messages repeat every frame until OnHidden_Catch resets the
			// timer.
			if(timecnt>=5 && Application.loadedLevelName=="Play_View32"){
				this.Manager.SendMessage("Damage_Cnt");
				Damage_Efect.SendMessage("Damage_Efect");
				this.Ani_Controller.SendMessage("Cautch_Next");
			}
			if(timecnt>=3 && Application.loadedLevelName!="Play_View32"){
				this.Manager.SendMessage("Damage_Cnt");
				Damage_Efect.SendMessage("Damage_Efect");
				this.Ani_Controller.SendMessage("Cautch_Next");
			}
		}
	}
	
}

/*
 * Runs a timed support sequence: Wire_Action hides a button and uses Go tweens to move two wire
 * objects and two helper objects, then hands off to a chain of up to five cut-in stages. Each
 * stage shows its back, animation, helper and effect sprites, plays a sound, tweens them, hides
 * them again and sends "Fiver_Cnt" to Efect_Ray. The stage then starts the next one if
 * Rrepeated_cnt is above that stage's threshold (5, 8, 10, 15). Otherwise it sends the fever
 * messages and runs Recovery, which puts back the poses recorded in Start and clears the counter.
 * Start reads every reference that the set methods store, so all of them must be assigned before
 * Start runs.
 */
using UnityEngine;
using System.Collections;

public class Helper_Manager : MonoBehaviour {

	public GameObject Manager;
	public GameObject Ani_Controller;
	public GameObject Armin_Controller;
	public GameObject Rrepeated_Btn;
	/// <summary>
	/// Raised by Repeated_Plus and read by the cut-in stages to decide how far the chain goes.
	/// Recovery sets it back to zero.
	/// </summary>
	public int Rrepeated_cnt;
	private Helper1 helper1;
	/// <summary>
	/// Public, but Start overwrites it and the other *_pos fields with the objects' actual
	/// positions, so any value set in the Inspector is replaced.
	/// </summary>
	public Vector3 helper1_pos;
	private Helper2 helper2;
	public Vector3 helper2_pos;
	public GameObject Meter;


	private Wire1 wire1;
	public Vector3 wire1_pos;
	/// <summary>
	/// Recovery resets this sprite's ClipRect to the full rect (0,0,1,1) after WireWidth0 has
	/// narrowed a wire sprite.
	/// </summary>
	public tk2dClippedSprite wire1sprite;
	private Wire2 wire2;
	public Vector3 wire2_pos;

	private Cutin_Ani1 cutin_ani1;
	private Cutin_Ani2 cutin_ani2;
	private Cutin_Ani3 cutin_ani3;
	private Cutin_Ani4 cutin_ani4;
	private Cutin_Ani5 cutin_ani5;
	
	public Vector3 cutin_ani_pos1;
	public Vector3 cutin_ani_pos2;
	public Vector3 cutin_ani_pos3;
	public Vector3 cutin_ani_pos4;
	public Vector3 cutin_ani_pos5;
	
	private Cutin_Efect1 cutin_efect1;
	private Cutin_Efect2 cutin_efect2;
	private Cutin_Efect3 cutin_efect3;
	private Cutin_Efect4 cutin_efect4;
	private Cutin_Efect5 cutin_efect5;
	public GameObject Efect_Ray;

	public Vector3 cutin_efect_pos1;
	public Vector3 cutin_efect_pos2;
	public Vector3 cutin_efect_pos3;
	public Vector3 cutin_efect_pos4;
	public Vector3 cutin_efect_pos5;

	private Cutin_Back cutin_back;
	public Vector3 cutin_back_pos;
	
	private Cutin_Helper cutin_helper;
	public Vector3 cutin_helper_pos;
	/// <summary>
	/// Taken in Start so that Recovery can restore the helper's original sprite after stages 2 to 5
	/// swap it by name.
	/// </summary>
	private int cutin_helper_spriteId;

	
	/// <summary>
	/// Stage 1 sets the clip to kiru_sound2 and stage 5 sets it to kiru_sound3. Stages 2 to 4
	/// replay whatever clip is currently assigned.
	/// </summary>
	public AudioClip kiru_sound1;
	public AudioClip kiru_sound2;
	public AudioClip kiru_sound3;


	/// <summary>
	/// Each setter only stores a reference. Start later reads that object's transform position.
	/// </summary>
	void setHelper1(Helper1 o){
		helper1 = o;
	}
	
	void setHelper2(Helper2 o){
		helper2 = o;
	}
	
	void setWire1(Wire1 o){
		wire1 = o;
	}
	
	void setWire2(Wire2 o){
		wire2 = o;
	}
	
	void setCutin_Ani1(Cutin_Ani1 o){
		cutin_ani1 =o;
	}
	
	void setCutin_Ani2(Cutin_Ani2 o){
		cutin_ani2 =o;
	}
	
	void setCutin_Ani3(Cutin_Ani3 o){
		cutin_ani3 =o;
	}
	
	void setCutin_Ani4(Cutin_Ani4 o){
		cutin_ani4 =o;
	}
	
	void setCutin_Ani5(Cutin_Ani5 o){
		cutin_ani5 =o;
	}
	void setCutin_Efect1(Cutin_Efect1 o){
		cutin_efect1 =o;
	}
	
	void setCutin_Efect2(Cutin_Efect2 o){
		cutin_efect2 =o;
	}
	
	void setCutin_Efect3(Cutin_Efect3 o){
		cutin_efect3 =o;
	}
	
	void setCutin_Efect4(Cutin_Efect4 o){
		cutin_efect4 =o;
	}
	
	void setCutin_Efect5(Cutin_Efect5 o){
		cutin_efect5 =o;
	}
	void setCutin_Back(Cutin_Back o){
		cutin_back = o;
	}
	
	void setCutin_Helper(Cutin_Helper o){
		cutin_helper =o;
	}
	
	// Use this for initialization
	void Start () {

		// These recorded positions are the rest poses that Recovery restores after the tweens move
		// the objects.
		helper1_pos 		=	helper1.transform.position;
		helper2_pos 		=	helper2.transform.position;
		wire1_pos 			=   wire1.transform.position;
		wire2_pos 			=   wire2.transform.position;
		cutin_ani_pos1	 	=   cutin_ani1.transform.position;
		cutin_ani_pos2	 	=   cutin_ani2.transform.position;
		cutin_ani_pos3	 	=   cutin_ani3.transform.position;
		cutin_ani_pos4	 	=   cutin_ani4.transform.position;
		cutin_ani_pos5	 	=   cutin_ani5.transform.position;
		cutin_efect_pos1 	=   cutin_efect1.transform.position;
		cutin_efect_pos2 	=   cutin_efect2.transform.position;
		cutin_efect_pos3 	=   cutin_efect3.transform.position;
		cutin_efect_pos4 	=   cutin_efect4.transform.position;
		cutin_efect_pos5 	=   cutin_efect5.transform.position;
		cutin_back_pos 	=   cutin_back.transform.position;
		cutin_helper_pos 	=   cutin_helper.transform.position;
		cutin_helper_spriteId = cutin_helper.GetComponent<tk2dSprite>().spriteId;
	}
	
	
	/// <summary>
	/// Each call adds one to the counter. For example, with 9 calls the chain runs stage 1 (9 &gt;
	/// 5), then stage 2 (9 &gt; 8), then stops after stage 3 (9 &gt; 10 is false), so three cut-ins
	/// play.
	/// </summary>
	void Repeated_Plus()
	{
		Rrepeated_cnt ++;
	}

	IEnumerator Wire_Action()
	{
		// The button is hidden before any wire movement starts.
		Rrepeated_Btn.SendMessage("OnHidden");
		yield return new WaitForSeconds(0.5f);
		wire1.audio.Play();
		// The false flag makes the target an absolute position. The z value is kept from the
		// recorded rest position, so only x and y move.
		Go.to(wire1.transform,0.5f,new GoTweenConfig()
		      .position(new Vector3(3.5f,-5.5f,wire1_pos.z),false)
		      .rotation(new Vector3(0,0,330),false)
		      );
		// The 0.6 s wait is slightly longer than the 0.5 s tween, so the second wire starts moving
		// after the first one stops.
		yield return new WaitForSeconds(0.6f);
		Go.to(wire2.transform,0.5f,new GoTweenConfig()
		      .position(new Vector3(-5.0f,0.75f,wire2_pos.z),false)
		      );
		yield return new WaitForSeconds(0.6f);
		// Started rather than awaited, so the wire keeps shrinking over 1 s while the helper
		// tweens begin 0.09 s later.
		StartCoroutine(WireWidth0(wire1.WireSprite,1.0f,()=>{}));
		yield return new WaitForSeconds(0.09f);
		helper1.transform.renderer.enabled=true;
		Go.to(helper1.transform,0.74f,new GoTweenConfig()
		      .position(new Vector3(-2.7f,-1.5f,helper1_pos.z),false)
		      );
		yield return new WaitForSeconds(0.8f);
		Go.to(helper2.transform,0.8f,new GoTweenConfig()
		      .position(new Vector3(-0.36f,-0.4f,helper2_pos.z),false)
		      );
		yield return new WaitForSeconds(1.2f);
		// The waits before this line add up to 3.79 s. The count is read at this point, so
		// Repeated_Plus calls made during that time decide the chain length.
		StartCoroutine(Cutin_Animation(Rrepeated_cnt));
	}

	/// <summary>
	/// Stage 1 uses the count passed in as a parameter. Later stages read the field directly.
	/// </summary>
	IEnumerator Cutin_Animation(int Rrepeated_cnt)
	{
		// The back grows to full scale in 0.1 s, and the wait below lets that finish before the
		// other sprites appear.
		cutin_back.renderer.enabled = true;
		Go.to(cutin_back.transform,0.1f,new GoTweenConfig()
		      .scale(new Vector3(1.0f,1.0f,1.0f),false)
		      );
		yield return new WaitForSeconds(0.1f);
		cutin_ani1.renderer.enabled = true;
		cutin_helper.renderer.enabled = true;
		cutin_efect1.renderer.enabled = true;
		audio.clip = kiru_sound2;
		audio.Play();
		Go.to(cutin_helper.transform,0.4f,new GoTweenConfig()
		      .position(new Vector3(-1.12f,799.55f,1.7f),false)
		      );
		// The effect grows from 1 to 1.5 in 0.1 s, while the helper moves for the full 0.4 s.
		Go.to(cutin_efect1.transform,0.1f,new GoTweenConfig()
		      .scale(new Vector3(1.5f,1.5f,1.0f),false)
		      );
		yield return new WaitForSeconds(0.4f);
		cutin_helper.renderer.enabled = false;
		cutin_back.renderer.enabled = false;
		cutin_ani1.renderer.enabled = false;
		cutin_efect1.renderer.enabled = false;
		cutin_ani1.transform.position = cutin_ani_pos1;
		// The effect is shrunk back to 1 so that it can grow again the next time it is shown.
		cutin_efect1.transform.scaleTo(1.0f,1.0f);
		Efect_Ray.SendMessage("Fiver_Cnt");
		// If the count is 5 or less the sequence ends here after a single cut-in.
		if(Rrepeated_cnt > 5)
		{
			StartCoroutine(Cutin_Animation2());
		}
		else
		{
			// Each ending branch sends the same three messages and then starts Recovery.
			Manager.SendMessage("Speed_Fever");
			Efect_Ray.SendMessage("Fiever_Zero");
			Armin_Controller.SendMessage("Armin_A_SpeedUp");
			StartCoroutine(Recovery());
		}
	}

	/// <summary>
	/// Before anything is shown, this stage resets the sprite, positions and rotations, because
	/// stage 1 left the helper where its tween ended. A y scale of 0.1 makes the following tween
	/// stretch the back vertically to full size.
	/// </summary>
	IEnumerator Cutin_Animation2()
	{
		cutin_helper.GetComponent<tk2dSprite>().SetSprite("ミカサ援護5");
		cutin_helper.transform.rotation = Quaternion.Euler(0,0,0);
		cutin_back.transform.position = new Vector3(0.0f,800.24f,2.0f);
		cutin_back.transform.rotation = Quaternion.Euler(0,0,0);
		cutin_back.transform.localScale = new Vector3(1,0.1f,1);
		cutin_ani2.transform.position = new Vector3(0.35f,800.22f,1.9f);
		cutin_ani2.transform.rotation = Quaternion.Euler(0,0,0);
		cutin_helper.transform.position = new Vector3(-0.08f,800.05f,1.7f);
		
		
		cutin_back.renderer.enabled = true;
		Go.to(cutin_back.transform,0.1f,new GoTweenConfig()
		      .scale(new Vector3(1.0f,1.0f,1.0f),false)
		      );
		yield return new WaitForSeconds(0.1f);
		cutin_ani2.renderer.enabled = true;
		cutin_efect2.renderer.enabled = true;
		cutin_helper.renderer.enabled = true;
		// No clip is assigned here, so the kiru_sound2 set in stage 1 plays again.
		audio.Play();
		Go.to(cutin_helper.transform,0.4f,new GoTweenConfig()
		      .position(new Vector3(1.6f,800.5f,1.7f),false)
		      );
		Go.to(cutin_efect2.transform,0.1f,new GoTweenConfig()
		      .scale(new Vector3(1.5f,1.5f,1.0f),false)
		      );
		yield return new WaitForSeconds(0.4f);
		cutin_helper.renderer.enabled = false;
		cutin_back.renderer.enabled = false;
		cutin_ani2.renderer.enabled = false;
		cutin_efect2.renderer.enabled = false;
		cutin_efect2.transform.scaleTo(1.0f,1.0f);
		Efect_Ray.SendMessage("Fiver_Cnt");
		// Reads the field, which is the same value stage 1 was given unless Repeated_Plus ran in
		// between.
		if(Rrepeated_cnt > 8)
		{
			StartCoroutine(Cutin_Animation3());
		}
		else
		{
			Manager.SendMessage("Speed_Fever");
			Efect_Ray.SendMessage("Fiever_Zero");
			Armin_Controller.SendMessage("Armin_A_SpeedUp");
			StartCoroutine(Recovery());
		}
	}

	/// <summary>
	/// Same pattern as stage 2, with the back and animation tilted 30 degrees about z.
	/// </summary>
	IEnumerator Cutin_Animation3()
	{
		cutin_helper.GetComponent<tk2dSprite>().SetSprite("ミカサ援護6");
		cutin_back.transform.position = new Vector3(0,800.24f,2);
		cutin_back.transform.rotation = Quaternion.Euler(0,0,30);
		cutin_back.transform.localScale = new Vector3(1,0.1f,1);
		cutin_ani3.transform.position = new Vector3(0.46f,800.48f,1.9f);
		cutin_ani3.transform.rotation = Quaternion.Euler(0,0,30);
		cutin_helper.transform.position = new Vector3(0.42f,800.26f,1.7f);
		cutin_helper.transform.rotation = Quaternion.Euler(0,0,0);
		
		
		cutin_back.renderer.enabled = true;
		Go.to(cutin_back.transform,0.1f,new GoTweenConfig()
		      .scale(new Vector3(1.0f,1.0f,1.0f),false)
		      );
		yield return new WaitForSeconds(0.1f);
		
		cutin_ani3.renderer.enabled = true;
		cutin_efect3.renderer.enabled = true;
		cutin_helper.renderer.enabled = true;
		audio.Play();
		Go.to(cutin_helper.transform,0.4f,new GoTweenConfig()
		      .position(new Vector3(-0.97f,799.52f,1.7f),false)
		      );
		Go.to(cutin_efect3.transform,0.1f,new GoTweenConfig()
		      .scale(new Vector3(1.5f,1.5f,1.0f),false)
		      );
		yield return new WaitForSeconds(0.4f);
		cutin_helper.renderer.enabled = false;
		cutin_back.renderer.enabled = false;
		cutin_ani3.renderer.enabled = false;
		cutin_efect3.renderer.enabled = false;
		cutin_efect3.transform.scaleTo(1.0f,1.0f);
		Efect_Ray.SendMessage("Fiver_Cnt");
		// A count above 10 leads to stage 4. Otherwise the chain ends after three cut-ins.
		if(Rrepeated_cnt > 10)
		{
			StartCoroutine(Cutin_Animation4());
		}
		else
		{
			Manager.SendMessage("Speed_Fever");
			Efect_Ray.SendMessage("Fiever_Zero");
			Armin_Controller.SendMessage("Armin_A_SpeedUp");
			StartCoroutine(Recovery());
		}
	}
	/// <summary>
	/// Same pattern as stage 3, with the back at 330 degrees and the animation flipped 180 degrees
	/// about y.
	/// </summary>
	IEnumerator Cutin_Animation4()
	{
		cutin_helper.GetComponent<tk2dSprite>().SetSprite("ミカサ援護7");
		cutin_back.transform.position = new Vector3(0.0f,800.24f,2.0f);
		cutin_back.transform.rotation = Quaternion.Euler(0,0,330);
		cutin_back.transform.localScale = new Vector3(1,0.1f,1);
		cutin_ani4.transform.position = new Vector3(-0.29f,800.39f,1.9f);
		cutin_ani4.transform.rotation = Quaternion.Euler(0,180,30);
		cutin_helper.transform.position = new Vector3(-0.35f,800.56f,1.7f);
		cutin_helper.transform.rotation = Quaternion.Euler(0,0,0);
		
		
		cutin_back.renderer.enabled = true;
		Go.to(cutin_back.transform,0.1f,new GoTweenConfig()
		      .scale(new Vector3(1.0f,1.0f,1.0f),false)
		      );
		yield return new WaitForSeconds(0.1f);
		
		cutin_ani4.renderer.enabled = true;
		cutin_efect4.renderer.enabled = true;
		cutin_helper.renderer.enabled = true;
		audio.Play();
		Go.to(cutin_helper.transform,0.4f,new GoTweenConfig()
		      .position(new Vector3(0.95f,799.7f,1.7f),false)
		      );
		Go.to(cutin_efect4.transform,0.1f,new GoTweenConfig()
		      .scale(new Vector3(1.5f,1.5f,1.0f),false)
		      );
		yield return new WaitForSeconds(0.4f);
		cutin_helper.renderer.enabled = false;
		cutin_back.renderer.enabled = false;
		cutin_ani4.renderer.enabled = false;
		cutin_efect4.renderer.enabled = false;
		cutin_efect4.transform.scaleTo(1.0f,1.0f);
		Efect_Ray.SendMessage("Fiver_Cnt");
		// Only a count above 15 reaches the final stage.
		if(Rrepeated_cnt > 15)
		{
			StartCoroutine(Cutin_Animation5());
		}
		else
		{
			Manager.SendMessage("Speed_Fever");
			Efect_Ray.SendMessage("Fiever_Zero");
			Armin_Controller.SendMessage("Armin_A_SpeedUp");
			StartCoroutine(Recovery());
		}
	}
	/// <summary>
	/// The last stage has no back sprite. It holds for 0.7 s and always ends the sequence.
	/// </summary>
	IEnumerator Cutin_Animation5()
	{
		cutin_helper.GetComponent<tk2dSprite>().SetSprite("ミカサ援護8");
		cutin_helper.transform.position = new Vector3(-0.17f,800.25f,1.98f);
		cutin_helper.transform.rotation = Quaternion.Euler(0,0,0);
		cutin_ani5.transform.position = new Vector3(-0.014f,800.15f,2.0f);
		cutin_ani5.transform.rotation = Quaternion.Euler(0,0,0);
		
		cutin_helper.renderer.enabled = true;
		cutin_ani5.renderer.enabled = true;
		cutin_efect5.renderer.enabled = true;
		// kiru_sound3 stays assigned until the next stage 1 sets kiru_sound2 again.
		audio.clip = kiru_sound3;
		audio.Play();
		Go.to(cutin_helper.transform,0.2f,new GoTweenConfig()
		      .position(new Vector3(0.092f,800.01f,0.6f),false)
		      );
		Go.to(cutin_efect5.transform,0.1f,new GoTweenConfig()
		      .scale(new Vector3(1.5f,1.5f,1.0f),false)
		      );
		yield return new WaitForSeconds(0.7f);
		cutin_helper.renderer.enabled = false;
		cutin_ani5.renderer.enabled = false;
		cutin_efect5.renderer.enabled = false;
		cutin_efect5.transform.scaleTo(1.0f,1.0f);
		
		Efect_Ray.SendMessage("Fiver_Cnt");
		Manager.SendMessage("Speed_Fever");
		Efect_Ray.SendMessage("Fiever_Zero");
		Armin_Controller.SendMessage("Armin_A_SpeedUp");
		StartCoroutine(Recovery());
	}

	/// <summary>
	/// Everything runs in the first step, so a StartCoroutine call finishes the reset at once. The
	/// trailing yield only ends the coroutine a frame later.
	/// </summary>
	public IEnumerator Recovery()
	{
		// The counter is cleared first so that the next sequence counts from zero.
		Rrepeated_cnt = 0;
		helper1.transform.position = helper1_pos;
		helper2.transform.position = helper2_pos;
		wire1.transform.position = wire1_pos;
		wire1.transform.rotation = Quaternion.Euler(0,0,0);
		wire1sprite.ClipRect = new Rect(0,0,1,1);
		wire2.transform.position = wire2_pos;
		cutin_back.transform.position = cutin_back_pos;
		// The back is given a fixed 40 degree z rotation instead of a recorded value, which undoes
		// the angles set by stages 2 to 4.
		cutin_back.transform.rotation = Quaternion.Euler(0,0,40);
		cutin_helper.transform.position = cutin_helper_pos;
		cutin_helper.transform.rotation = Quaternion.Euler(0,0,0);
		// Restores the sprite by the id captured in Start, which undoes the name-based SetSprite
		// calls.
		cutin_helper.GetComponent<tk2dSprite>().SetSprite(cutin_helper_spriteId);
		// Ani_Controller is notified only after all the poses have been restored.
		Ani_Controller.SendMessage("FeverEnd_Animation");
		
		yield return 0;
	}

	/// <summary>
	/// Shrinks the sprite's visible width once per frame, and when the loop finishes it invokes the
	/// optional callback.
	/// </summary>
	public IEnumerator WireWidth0(tk2dClippedSprite sprite,float sec,System.Action cb)
	{
		var aTime = 0f;
		while( aTime < sec )
		{
			aTime += Time.deltaTime;
			// The width is sec minus the elapsed time. With sec at 1.0 and frames of 0.016 s, the
			// first frame gives a width of 0.984 and the width reaches 0 near 1 s.
			sprite.ClipRect = new Rect(0,0,sec-aTime,1);
			yield return 0;
		}
		// The callback is skipped when it is null. Wire_Action passes an empty one.
		if( cb != null )cb();
		yield return 0;
	}

}

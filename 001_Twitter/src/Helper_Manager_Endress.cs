/*
 * Runs a multi-stage cut-in sequence: wires and two helper sprites animate in, then one to five
 * cut-in stages play depending on a repeat counter, each adding random points, and the summed
 * points are shown and sent to the meter. Child objects register themselves through the set
 * methods, and Start then records their starting positions and sprite so that Recovery can put
 * everything back afterwards. Control runs as a chain of coroutines: Wire_Action starts
 * Cutin_Animation, each stage either starts the next stage or ends the chain, and the ending
 * starts the matching Cutin_metertotalN and Recovery. Repeated_Plus runs separately, raising the
 * counter that picks the number of stages and showing a logo at each multiple of 11.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Helper_Manager_Endress : MonoBehaviour {
	/// <summary>
	/// Manager, Ani_Controller, Armin_Controller, Meter and Efect_Ray are only reached through
	/// SendMessage by method name, so those names must match receiver methods on the assigned
	/// objects.
	/// </summary>
	public GameObject Manager;
	public GameObject Ani_Controller;		//アニメーター
	public GameObject Armin_Controller;		//アーミン
	/// <summary>
	/// Receives OnHidden at the start of Wire_Action.
	/// </summary>
	public GameObject Rrepeated_Btn;
	public GameObject Meter;
	public GameObject Efect_Ray;
	
	//Helperのオブジェクト格納用
	private Helper1 helper1;
	private Helper2 helper2;
	private Wire1 wire1;
	private Wire2 wire2;
	
	//Cutin_Aniのオブジェクト格納用
	private Cutin_Ani1 cutin_ani1;
	private Cutin_Ani2 cutin_ani2;
	private Cutin_Ani3 cutin_ani3;
	private Cutin_Ani4 cutin_ani4;
	private Cutin_Ani5 cutin_ani5;

	//Cutin_Efectのオブジェクト格納用
	private Cutin_Efect1 cutin_efect1;
	private Cutin_Efect2 cutin_efect2;
	private Cutin_Efect3 cutin_efect3;
	private Cutin_Efect4 cutin_efect4;
	private Cutin_Efect5 cutin_efect5;
	
	//Cutin_Backのオブジェクト格納用
	private Cutin_Back cutin_back;
	
	//Cutin_Helperのオブジェクト格納用
	private Cutin_Helper cutin_helper;
	
	//ポジション格納用（初期位置）
	public Vector3 helper1_pos;
	public Vector3 helper2_pos;
	public Vector3 wire1_pos;
	/// <summary>
	/// Recovery resets this sprite's ClipRect to the full width (0,0,1,1) after WireWidth0 has
	/// shrunk the wire.
	/// </summary>
	public tk2dClippedSprite wire1sprite;
	public Vector3 wire2_pos;
	
	/// <summary>
	/// Cuntin_Renda[0..4] are the per-stage point slots and Cuntin_Renda[5] is the total panel, so
	/// the array needs at least six entries.
	/// </summary>
	public GameObject[] Cuntin_Renda;
	public GameObject[] Cuntin_int0;
	public GameObject[] Cuntin_int1;
	/// <summary>
	/// Cuntin_int1_0[0..4] show each stage's points and [5] the tens digit of the total;
	/// Cuntin_int0_0[5] and [6] show the total's frame and ones digit, so it needs at least seven
	/// entries.
	/// </summary>
	public tk2dSprite[] Cuntin_int0_0;
	public tk2dSprite[] Cuntin_int1_0;
	public GameObject Cuntin_Efect;
	public GameObject Cuntin_Logo;
	public tk2dSprite Renda_Logo;
	/// <summary>
	/// Raised by Repeated_Plus and read when stages chain: above 10 gives stage 2, above 20 stage
	/// 3, above 30 stage 4 and above 40 stage 5. Recovery sets it back to 0.
	/// </summary>
	public int Rrepeated_cnt;
	/// <summary>
	/// Counts the multiples of 11 that Rrepeated_cnt has reached. It picks the logo sprite, and
	/// Cutin_metertotal sets it back to 0.
	/// </summary>
	public int Renda_logo_cnt;


	//ポジション格納用①〜⑤
	public Vector3 cutin_ani_pos1;
	public Vector3 cutin_ani_pos2;
	public Vector3 cutin_ani_pos3;
	public Vector3 cutin_ani_pos4;
	public Vector3 cutin_ani_pos5;
	
	public Vector3 cutin_efect_pos1;
	public Vector3 cutin_efect_pos2;
	public Vector3 cutin_efect_pos3;
	public Vector3 cutin_efect_pos4;
	public Vector3 cutin_efect_pos5;
	
	public Vector3 cutin_back_pos;
	
	public Vector3 cutin_helper_pos;
	/// <summary>
	/// Captured in Start so Cutin_Animation can restore the first-stage helper sprite after stages
	/// 2–5 have swapped it.
	/// </summary>
	private int cutin_helper_sprite_id;

	public AudioClip kiru_sound1;
	/// <summary>
	/// Cutin_Animation sets kiru_sound2 as the clip, and stages 2–4 replay whatever clip is
	/// current. Stage 5 switches to kiru_sound3.
	/// </summary>
	public AudioClip kiru_sound2;
	public AudioClip kiru_sound3;

	/// <summary>
	/// Sum of the random points from each stage that has played; Cutin_metertotal sends it to Meter
	/// and then clears it.
	/// </summary>
	public int ScoreCnt=0;
	/// <summary>
	/// Read from PlayerPrefs in Start; the value 1 selects the alternate helper and cut-in sprite
	/// set.
	/// </summary>
	public int choiceno; //choiceNoを作成

	
	// Helperの各オブジェクトからコールされる。
	void setHelper1(Helper1 o) {
		// Start dereferences every reference these setters fill, so each child must register
		// before this component's Start runs or Start throws.
		helper1 = o;
	}
	void setHelper2(Helper2 o) {
		helper2 = o;
	}
	void setWire1(Wire1 o) {
		wire1 = o;
	}
	void setWire2(Wire2 o) {
		wire2 = o;
	}
	
	// Cutin_Aniの各オブジェクトからコールされる。
	void setCutin_Ani1(Cutin_Ani1 o) {
		cutin_ani1 = o;
	}
	void setCutin_Ani2(Cutin_Ani2 o) {
		cutin_ani2 = o;
	}
	void setCutin_Ani3(Cutin_Ani3 o) {
		cutin_ani3 = o;
	}
	void setCutin_Ani4(Cutin_Ani4 o) {
		cutin_ani4 = o;
	}
	void setCutin_Ani5(Cutin_Ani5 o) {
		cutin_ani5 = o;
	}
	
	// Cutin_Efectの各オブジェクトからコールされる。
	void setCutin_Efect1(Cutin_Efect1 o) {
		cutin_efect1 = o;
	}
	void setCutin_Efect2(Cutin_Efect2 o) {
		cutin_efect2 = o;
	}
	void setCutin_Efect3(Cutin_Efect3 o) {
		cutin_efect3 = o;
	}
	void setCutin_Efect4(Cutin_Efect4 o) {
		cutin_efect4 = o;
	}
	void setCutin_Efect5(Cutin_Efect5 o) {
		cutin_efect5 = o;
	}
	
	// Cutin_Backの各オブジェクトからコールされる。
	void setCutin_Back(Cutin_Back o) {
		cutin_back = o;
	}
	
	// Cutin_Helperの各オブジェクトからコールされる。
	void setCutin_Helper(Cutin_Helper o) {
		cutin_helper = o;
	}
	
	void Start () {
		// Defaults to 0 when the key is missing, which keeps the sprites set in the scene.
		choiceno = PlayerPrefs.GetInt("ChoiceNo",0);

		if(choiceno == 1){
			this.helper1.HelpSprite.SetSprite("petora1");	//petora1のスプライト名
			this.helper2.HelpSprite2.SetSprite("petora3");	//petora3のスプライト名
			this.cutin_helper.CutinHelperSprite.SetSprite("rivaihan_1");	//rivaihan_1のスプライト名
		}

		// These starting positions are what Recovery restores. Only cutin_ani_pos1 is reapplied
		// during the stages (after stage 1).
		helper1_pos = helper1.transform.position;
		helper2_pos = helper2.transform.position;

		wire1_pos = wire1.transform.position;
		wire2_pos = wire2.transform.position;

		cutin_ani_pos1 = cutin_ani1.transform.position;
		cutin_ani_pos2 = cutin_ani2.transform.position;
		cutin_ani_pos3 = cutin_ani3.transform.position;
		cutin_ani_pos4 = cutin_ani4.transform.position;
		cutin_ani_pos5 = cutin_ani5.transform.position;
		
		cutin_efect_pos1 = cutin_efect1.transform.position;
		cutin_efect_pos2 = cutin_efect2.transform.position;
		cutin_efect_pos3 = cutin_efect3.transform.position;
		cutin_efect_pos4 = cutin_efect4.transform.position;
		cutin_efect_pos5 = cutin_efect5.transform.position;
		
		cutin_back_pos = cutin_back.transform.position;
		
		cutin_helper_pos = cutin_helper.transform.position;
		// Taken after the choiceno swap, so for choice 1 it records the alternate first-stage
		// sprite.
		cutin_helper_sprite_id = this.cutin_helper.CutinHelperSprite.spriteId;
	}

	void Repeated_Plus(){		// cutin_metertotal用の加算
		// Counts every call, whether or not a cut-in is playing.
		Rrepeated_cnt ++;

		// Fires at counts 11, 22, 33, 44, …, which are the same steps that unlock stages 2–5.
		if((Rrepeated_cnt % 11 == 0)&&(Rrepeated_cnt != 0)){	//連打演出更新
			Renda_logo_cnt ++;

			// Counts above 4 (count 55 onward) are still recorded but show no logo.
			if(Renda_logo_cnt <= 4){
				Cuntin_Logo.transform.renderer.enabled = true;
				Cuntin_Efect.transform.renderer.enabled = true;
				Renda_Logo.audio.Play ();

				// The first milestone keeps the current sprite, which Cutin_metertotal resets to
				// renda_2geki. Milestones 2–4 step it to 3geki, 4geki and 5geki.
				if(Renda_logo_cnt == 2){	//更新
					Renda_Logo.SetSprite("renda_3geki");
				}

				if(Renda_logo_cnt == 3){	//更新
					Renda_Logo.SetSprite("renda_4geki");
				}

				if(Renda_logo_cnt == 4){	//更新
					Renda_Logo.SetSprite("renda_5geki");
				}

				// Started by string name, so the coroutine name must stay in sync with this
				// literal.
				StartCoroutine("RendaLogoAnime");
			}
		}
	}


	IEnumerator RendaLogoAnime(){		// 連打演出更新
		// Both objects rise for 0.5 s, and the coroutine then waits the same 0.5 s before hiding
		// them and putting back the starting local position and scale.
		Go.to (Cuntin_Efect.transform, 0.5f, new GoTweenConfig().localPosition (new Vector3 (0, 0.03f, 1.7f),false));
		Go.to (Cuntin_Logo.transform, 0.5f, new GoTweenConfig().localPosition (new Vector3 (0, 0.03f, 1.6f),false).scale (new Vector3 (1.2f, 1.2f, 1f),false));
		yield return new WaitForSeconds (0.5f);
		Cuntin_Efect.transform.renderer.enabled = false;
		Cuntin_Logo.transform.renderer.enabled = false;
		Cuntin_Efect.transform.localPosition = new Vector3 (0f, -0.03f, 1.7f);
		Cuntin_Logo.transform.localPosition = new Vector3 (0f, -0.03f, 1.6f);
		Cuntin_Logo.transform.scaleTo (1f, 1f);
	}

	void Cutin_meter1(){
		Cuntin_Renda[0].transform.renderer.enabled = true;
		Cuntin_int0[0].transform.renderer.enabled = true;
		Cuntin_int1[0].transform.renderer.enabled = true;
		

		// Random.Range with ints excludes the upper bound, so num1 is 1, 2 or 3: +1 with a
		// one-in-three chance, otherwise +2.
		int num1 = Random.Range(1,4);
				if(num1 == 1){	// 加算

					Cuntin_int1_0[0].SetSprite("cut_in1");
					ScoreCnt += 1;
				}else{
					Cuntin_int1_0[0].SetSprite("cut_in2");
					ScoreCnt += 2;
				}

		// The five slots end up at x = -0.36, -0.18, 0, 0.18 and 0.36, a row with 0.18 spacing,
		// one slot per stage.
		Go.to(Cuntin_Renda[0].transform , 0.2f , new GoTweenConfig().localPosition (new Vector3 (-0.36f, -0.5f, 1.5f),false));
	}

	void Cutin_meter2(){
		Cuntin_Renda[1].transform.renderer.enabled = true;
		Cuntin_int0[1].transform.renderer.enabled = true;
		Cuntin_int1[1].transform.renderer.enabled = true;


		
		// Here the range is 1–2, so the stage gives +1 or +2 with even odds.
		int num2 = Random.Range(1,3);
				if(num2 == 1){	// 加算
					Cuntin_int1_0[1].SetSprite("cut_in1");
					ScoreCnt += 1;
				}else{
					Cuntin_int1_0[1].SetSprite("cut_in2");
					ScoreCnt += 2;
				}

		Go.to(Cuntin_Renda[1].transform , 0.3f , new GoTweenConfig().localPosition (new Vector3 (-0.18f, -0.5f, 1.5f),false));
	}

	void Cutin_meter3(){
		Cuntin_Renda[2].transform.renderer.enabled = true;
		Cuntin_int0[2].transform.renderer.enabled = true;
		Cuntin_int1[2].transform.renderer.enabled = true;

		// Stages 3–5 pick 1, 2 or 3 evenly, and the sprite suffix matches the points added.
		int num3 = Random.Range(1,4);
		if(num3 == 1){	// 加算
			Cuntin_int1_0[2].SetSprite("cut_in1");
			ScoreCnt += 1;
		}else if(num3 == 2){
			Cuntin_int1_0[2].SetSprite("cut_in2");
			ScoreCnt += 2;
		}else if(num3 == 3){
			Cuntin_int1_0[2].SetSprite("cut_in3");
			ScoreCnt += 3;
		}

		Go.to(Cuntin_Renda[2].transform , 0.2f , new GoTweenConfig().localPosition (new Vector3 (0f, -0.5f, 1.5f),false));
	}

	void Cutin_meter4(){
		Cuntin_Renda[3].transform.renderer.enabled = true;
		Cuntin_int0[3].transform.renderer.enabled = true;
		Cuntin_int1[3].transform.renderer.enabled = true;

		int num4 = Random.Range(1,4);
		if(num4 == 1){	// 加算
			Cuntin_int1_0[3].SetSprite("cut_in1");
			ScoreCnt += 1;
		}else if(num4 == 2){
			Cuntin_int1_0[3].SetSprite("cut_in2");
			ScoreCnt += 2;
		}else if(num4 == 3){
			Cuntin_int1_0[3].SetSprite("cut_in3");
			ScoreCnt += 3;
		}

		Go.to(Cuntin_Renda[3].transform , 0.2f , new GoTweenConfig().localPosition (new Vector3 (0.18f, -0.5f, 1.5f),false));
	}

	void Cutin_meter5(){
		Cuntin_Renda[4].transform.renderer.enabled = true;
		Cuntin_int0[4].transform.renderer.enabled = true;
		Cuntin_int1[4].transform.renderer.enabled = true;

		int num5 = Random.Range(1,4);
		if(num5 == 1){	// 加算
			Cuntin_int1_0[4].SetSprite("cut_in1");
			ScoreCnt += 1;
		}else if(num5 == 2){
			Cuntin_int1_0[4].SetSprite("cut_in2");
			ScoreCnt += 2;
		}else if(num5 == 3){
			Cuntin_int1_0[4].SetSprite("cut_in3");
			ScoreCnt += 3;
		}

		Go.to(Cuntin_Renda[4].transform , 0.2f , new GoTweenConfig().localPosition (new Vector3 (0.36f, -0.5f, 1.5f),false));
	}

	IEnumerator Cutin_metertotal(){
		// The total is split into digits by integer arithmetic. For example, 13 gives tens
		// (13/10)%10 = 1 → "cut_in1" and ones 13%10 = 3 → "cut_in3".
		if(ScoreCnt > 9){
			Cuntin_int0_0[5].transform.renderer.enabled = true;
			Cuntin_int1_0[5].SetSprite("cut_in" + (ScoreCnt / 10) % 10);
			Cuntin_int1_0[5].transform.renderer.enabled = true;

			Cuntin_int0_0[6].SetSprite("cut_in" + (ScoreCnt / 1) % 10);
			Cuntin_int0_0[6].transform.renderer.enabled = true;
		}else{
			// For a total of 9 or less, the tens digit is hidden and only the ones digit is shown.
			Cuntin_int0_0[5].transform.renderer.enabled = true;
			Cuntin_int1_0[5].transform.renderer.enabled = false;

			Cuntin_int0_0[6].SetSprite("cut_in" + (ScoreCnt / 1) % 10);
			Cuntin_int0_0[6].transform.renderer.enabled = true;
		}

		// Hides all five stage slots and moves them back to x = 0.9, ready for the next sequence.
		for(int i=0; i <= 4; i++){
			Cuntin_Renda[i].transform.renderer.enabled = false;
			Cuntin_Renda[i].transform.localPosition = new Vector3 (0.9f, -0.5f, 1.5f);
			Cuntin_int0_0[i].transform.renderer.enabled = false;
			Cuntin_int1_0[i].transform.renderer.enabled = false;
		}

		Cuntin_Renda[5].transform.renderer.enabled = true;
		// The total panel starts at y = -0.5 and rises to 0.03 over 0.4 s, then stays visible
		// until the 1.2 s wait ends.
		Cuntin_Renda[5].transform.localPosition = new Vector3 (0f, -0.5f, 1.5f);

		Go.to(Cuntin_Renda[5].transform , 0.4f , new GoTweenConfig().localPosition (new Vector3 (0f, 0.03f, 1.5f),false));
		
		yield return new WaitForSeconds(1.2f);
		Cuntin_Renda[5].transform.renderer.enabled = false;
		Cuntin_int0_0[5].transform.renderer.enabled = false;
		Cuntin_int0_0[6].transform.renderer.enabled = false;
		Cuntin_int1_0[5].transform.renderer.enabled = false;
		// Moves the panel far below view at y = -3 once it is hidden.
		Cuntin_Renda[5].transform.localPosition = new Vector3 (0f, -3f, 1.5f);
		
		// ScoreCnt is sent before it is cleared. The logo counter is also cleared here, about 1.5
		// s after Recovery has already set Rrepeated_cnt to 0.
		Meter.SendMessage("ScoreBonasu",ScoreCnt);	//加算処理（を追加するときサウンドセット必要）
		Renda_Logo.SetSprite("renda_2geki"); //更新
		Renda_logo_cnt = 0;	//カウントのリセット
		ScoreCnt = 0;
	}

	IEnumerator Cutin_metertotal1(){
		// Slides the shown slots to the centre over 0.2 s. The 0.3 s wait lets that finish before
		// the total replaces them.
		Go.to(Cuntin_Renda[0].transform , 0.2f , new GoTweenConfig().localPosition (new Vector3 (0f, -0.5f, 1.5f),false));
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(Cutin_metertotal());
	}

	IEnumerator Cutin_metertotal2(){
		// The loop bound matches the number of stages that played, so only slots that were shown
		// are gathered.
		for(int i=0; i <= 1; i++){
			Go.to(Cuntin_Renda[i].transform , 0.2f , new GoTweenConfig().localPosition (new Vector3 (0f, -0.5f, 1.5f),false));
		}
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(Cutin_metertotal());
	}
	
	IEnumerator Cutin_metertotal3(){
		for(int i=0; i <= 2; i++){
			Go.to(Cuntin_Renda[i].transform , 0.2f , new GoTweenConfig().localPosition (new Vector3 (0f, -0.5f, 1.5f),false));
		}
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(Cutin_metertotal());
	}
	
	IEnumerator Cutin_metertotal4(){
		for(int i=0; i <= 3; i++){
			Go.to(Cuntin_Renda[i].transform , 0.2f , new GoTweenConfig().localPosition (new Vector3 (0f, -0.5f, 1.5f),false));
		}
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(Cutin_metertotal());
	}
	
	IEnumerator Cutin_metertotal5(){
		for(int i=0; i <= 4; i++){
			Go.to(Cuntin_Renda[i].transform , 0.2f , new GoTweenConfig().localPosition (new Vector3 (0f, -0.5f, 1.5f),false));
		}
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(Cutin_metertotal());
	}

	IEnumerator Wire_Action(){
		// Timing: the wire sound plays at 0.5 s, wire2 moves at 1.0 s, the wire starts shrinking
		// at 1.5 s, helper1 appears at 1.59 s, helper2 moves at 2.39 s and the cut-in starts at
		// 3.59 s. The z values come from the recorded start positions.
		Rrepeated_Btn.SendMessage("OnHidden");
		yield return new WaitForSeconds(0.5f);
		wire1.audio.Play();		
		Go.to(wire1.transform , 0.4f , new GoTweenConfig().position (new Vector3 (3.5f, -5.5f, wire1_pos.z),false).rotation (new Vector3 (0f, 0f, 330f),false));

		yield return new WaitForSeconds(0.5f);
		Go.to(wire2.transform , 0.4f , new GoTweenConfig().position (new Vector3 (-5f, 0.75f, wire2_pos.z),false));

		yield return new WaitForSeconds(0.5f);
		// Runs alongside the rest of this coroutine, shrinking wire1 over 1.1 s. The callback is
		// empty.
		StartCoroutine(WireWidth0(wire1.WireSprite, 1.1f, delegate (){
		}));

		yield return new WaitForSeconds(0.09f);
		helper1.transform.renderer.enabled = true;
		Go.to(helper1.transform , 0.72f , new GoTweenConfig().position (new Vector3 (-2.7f, -1.5f, helper1_pos.z),false));

		yield return new WaitForSeconds(0.8f);
		Go.to(helper2.transform , 0.8f , new GoTweenConfig().position (new Vector3 (-0.36f, -0.4f, helper2_pos.z),false));

		yield return new WaitForSeconds(1.2f);

		// Passes the count at this moment. Later stages read the field instead, which may have
		// grown in the meantime.
		StartCoroutine(Cutin_Animation(Rrepeated_cnt ));
	}
	
	IEnumerator Cutin_Animation(int Rrepeated_cnt){
		// Restores the sprite captured in Start, undoing the swap made by stages 2–5 of the
		// previous run.
		this.cutin_helper.CutinHelperSprite.SetSprite(cutin_helper_sprite_id);
		cutin_back.renderer.enabled = true;
		// Unlike stages 2–4, stage 1 does not preset the back's scale, so the tween starts from
		// whatever scale the back currently has.
		Go.to(cutin_back.transform , 0.1f , new GoTweenConfig().scale(new Vector3(1f,1f,1f),false));
		yield return new WaitForSeconds(0.1f);
		cutin_ani1.renderer.enabled = true;
		cutin_helper.renderer.enabled = true;
		cutin_efect1.renderer.enabled = true;
		// Adds this stage's points and sends its slot into the row.
		Cutin_meter1();
		audio.clip = kiru_sound2;
		audio.Play();
		Go.to(cutin_helper.transform , 0.4f , new GoTweenConfig().position (new Vector3 (-1.12f, 799.55f, 1.7f),false));
		Go.to(cutin_efect1.transform, 0.1f, new GoTweenConfig().scale (new Vector3 (1.5f, 1.5f, 1f),false));
		yield return new WaitForSeconds(0.4f);
		cutin_helper.renderer.enabled = false;
		cutin_back.renderer.enabled = false;
		cutin_ani1.renderer.enabled = false;
		cutin_efect1.renderer.enabled = false;
		cutin_ani1.transform.position = cutin_ani_pos1;
		cutin_efect1.transform.scaleTo(1f,1f);
		// Sent once per stage that plays, so Efect_Ray gets between one and five of these messages
		// per sequence.
		Efect_Ray.SendMessage("Fiver_Cnt");	//追加
		
		// Rrepeated_cnt here is the parameter, which hides the field of the same name.
		if(Rrepeated_cnt > 10){
			StartCoroutine(Cutin_Animation2());
		}
		else{
			// Ends the chain after one stage. Recovery starts at the same moment, so positions and
			// the counter reset while the total is still being shown.
			StartCoroutine(Cutin_metertotal1());	//加算処理（を追加するときサウンドセット必要）
			Manager.SendMessage("Speed_Fever");	
			Efect_Ray.SendMessage("Fiever_Zero");
			Armin_Controller.SendMessage("Armin_A_SpeedUp");
			StartCoroutine(Recovery());
		}
	}
	
	IEnumerator Cutin_Animation2(){
		// Stages 2–5 pick their helper sprite from choiceno each time instead of using the sprite
		// captured in Start.
		if(choiceno == 1){
			this.cutin_helper.CutinHelperSprite.SetSprite("rivaihan_2");	//rivaihan_2のスプライト名
		}else{
			this.cutin_helper.CutinHelperSprite.SetSprite("ミカサ援護5");	//ミカサ援護5のスプライト名
		}
		cutin_helper.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		// The back is placed and squashed to 0.1 in y, then grows to full height over 0.1 s. The y
		// values near 800 are relative to the placement used by every stage.
		cutin_back.transform.position = new Vector3(0f,800.24f,2f);
		cutin_back.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		cutin_back.transform.localScale = new Vector3(1f,0.1f,1f);
		cutin_ani2.transform.position = new Vector3(0.35f,800.22f,1.9f);
		cutin_ani2.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		cutin_helper.transform.position = new Vector3(-0.08f,800.05f,1.7f);
		cutin_back.renderer.enabled = true;
		Go.to(cutin_back.transform , 0.1f , new GoTweenConfig().scale(new Vector3(1f,1f,1f),false));
		yield return new WaitForSeconds(0.1f);
		cutin_ani2.renderer.enabled = true;
		cutin_efect2.renderer.enabled = true;
		Cutin_meter2();
		cutin_helper.renderer.enabled = true;
		// Replays the current clip, which stage 1 set to kiru_sound2.
		audio.Play();
		Go.to(cutin_helper.transform , 0.4f , new GoTweenConfig().position (new Vector3 (1.6f, 800.5f, 1.7f),false));
		Go.to(cutin_efect2.transform, 0.1f, new GoTweenConfig().scale (new Vector3 (1.5f, 1.5f, 1f),false));
		yield return new WaitForSeconds(0.4f);
		cutin_helper.renderer.enabled = false;
		cutin_back.renderer.enabled = false;
		cutin_ani2.renderer.enabled = false;
		cutin_efect2.renderer.enabled = false;
		cutin_efect2.transform.scaleTo(1f,1f);
		Efect_Ray.SendMessage("Fiver_Cnt");	//追加
		
		// From stage 2 on, the threshold checks read the field, not the value passed into
		// Cutin_Animation.
		if(Rrepeated_cnt > 20){
			StartCoroutine(Cutin_Animation3());
		}
		else{
			StartCoroutine(Cutin_metertotal2());	//加算処理（を追加するときサウンドセット必要）
			Manager.SendMessage("Speed_Fever");	
			Efect_Ray.SendMessage("Fiever_Zero");
			Armin_Controller.SendMessage("Armin_A_SpeedUp");
			StartCoroutine(Recovery());
		}
	}
	
	IEnumerator Cutin_Animation3(){
		if(choiceno == 1){
			this.cutin_helper.CutinHelperSprite.SetSprite("rivaihan_3");	//rivaihan_3のスプライト名
		}else{
			this.cutin_helper.CutinHelperSprite.SetSprite("ミカサ援護6");	//ミカサ援護6のスプライト名
		}
		cutin_back.transform.position = new Vector3(0f,800.24f,2f);
		// Stages 3 and 4 tilt the back by 30° and 330° about z, and Recovery later sets it to 20°.
		cutin_back.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
		cutin_back.transform.localScale = new Vector3(1f,0.1f,1f);
		cutin_ani3.transform.position = new Vector3(0.46f,800.48f,1.9f);
		cutin_ani3.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
		cutin_helper.transform.position = new Vector3(0.42f,800.26f,1.7f);
		cutin_helper.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		cutin_back.renderer.enabled = true;
		Go.to(cutin_back.transform , 0.1f , new GoTweenConfig().scale(new Vector3(1f,1f,1f),false));
		yield return new WaitForSeconds(0.1f);
		cutin_ani3.renderer.enabled = true;
		cutin_efect3.renderer.enabled = true;
		Cutin_meter3();
		cutin_helper.renderer.enabled = true;
		audio.Play();
		Go.to(cutin_helper.transform , 0.4f , new GoTweenConfig().position (new Vector3 (-0.97f, 799.52f, 1.7f),false));
		Go.to(cutin_efect3.transform, 0.1f, new GoTweenConfig().scale (new Vector3 (1.5f, 1.5f, 1f),false));
		yield return new WaitForSeconds(0.4f);
		cutin_helper.renderer.enabled = false;
		cutin_back.renderer.enabled = false;
		cutin_ani3.renderer.enabled = false;
		cutin_efect3.renderer.enabled = false;
		cutin_efect3.transform.scaleTo(1f,1f);
		Efect_Ray.SendMessage("Fiver_Cnt");	//追加
		
		if(Rrepeated_cnt > 30){
			StartCoroutine(Cutin_Animation4());
		}
		else{
			StartCoroutine(Cutin_metertotal3());	//加算処理（を追加するときサウンドセット必要）
			Manager.SendMessage("Speed_Fever");	
			Efect_Ray.SendMessage("Fiever_Zero");
			Armin_Controller.SendMessage("Armin_A_SpeedUp");
			StartCoroutine(Recovery());
		}
	}
	
	IEnumerator Cutin_Animation4(){
		if(choiceno == 1){
			this.cutin_helper.CutinHelperSprite.SetSprite("rivaihan_4");	//rivaihan_4のスプライト名
		}else{
			this.cutin_helper.CutinHelperSprite.SetSprite("ミカサ援護7");	//ミカサ援護7のスプライト名
		}
		cutin_back.transform.position = new Vector3(0f,800.24f,2f);
		cutin_back.transform.rotation = Quaternion.Euler(0f, 0f, 330f);
		cutin_back.transform.localScale = new Vector3(1f,0.1f,1f);
		cutin_ani4.transform.position = new Vector3(-0.29f,800.39f,1.9f);
		// The 180° turn about y mirrors this stage's animation sprite.
		cutin_ani4.transform.rotation = Quaternion.Euler(0f, 180f, 30f);
		cutin_helper.transform.position = new Vector3(-0.35f,800.56f,1.7f);
		cutin_helper.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		cutin_back.renderer.enabled = true;
		Go.to(cutin_back.transform , 0.1f , new GoTweenConfig().scale(new Vector3(1f,1f,1f),false));
		yield return new WaitForSeconds(0.1f);
		cutin_ani4.renderer.enabled = true;
		cutin_efect4.renderer.enabled = true;
		Cutin_meter4();
		cutin_helper.renderer.enabled = true;
		audio.Play();
		Go.to(cutin_helper.transform , 0.4f , new GoTweenConfig().position (new Vector3 (0.95f, 799.7f, 1.7f),false));
		Go.to(cutin_efect4.transform, 0.1f, new GoTweenConfig().scale (new Vector3 (1.5f, 1.5f, 1f),false));
		yield return new WaitForSeconds(0.4f);
		cutin_helper.renderer.enabled = false;
		cutin_back.renderer.enabled = false;
		cutin_ani4.renderer.enabled = false;
		cutin_efect4.renderer.enabled = false;
		cutin_efect4.transform.scaleTo(1f,1f);
		Efect_Ray.SendMessage("Fiver_Cnt");	//追加
		
		// A count above 40 leads to stage 5, the last stage.
		if(Rrepeated_cnt > 40){
			StartCoroutine(Cutin_Animation5());
		}
		else{
			StartCoroutine(Cutin_metertotal4());	//加算処理（を追加するときサウンドセット必要）
			Manager.SendMessage("Speed_Fever");	
			Efect_Ray.SendMessage("Fiever_Zero");
			Armin_Controller.SendMessage("Armin_A_SpeedUp");
			StartCoroutine(Recovery());
		}
	}
	
	IEnumerator Cutin_Animation5(){
		if(choiceno == 1){
			this.cutin_helper.CutinHelperSprite.SetSprite("rivaihan_5");	//rivaihan_5のスプライト名
		}else{
			this.cutin_helper.CutinHelperSprite.SetSprite("ミカサ援護8");	//ミカサ援護8のスプライト名
		}
		// Stage 5 uses no back and places the helper directly. Its tween also moves it nearer in
		// z, from 1.98 to 0.6.
		cutin_helper.transform.position = new Vector3(-0.17f,800.25f,1.98f);
		cutin_helper.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		cutin_ani5.transform.position = new Vector3(-0.014f,800.15f,2f);
		cutin_ani5.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		cutin_helper.renderer.enabled = true;
		cutin_ani5.renderer.enabled = true;
		cutin_efect5.renderer.enabled = true;
		Cutin_meter5();
		audio.clip = kiru_sound3;
		audio.Play();
		Go.to(cutin_helper.transform , 0.2f , new GoTweenConfig().position (new Vector3 (0.092f, 800.01f, 0.6f),false));
		Go.to(cutin_efect5.transform, 0.1f, new GoTweenConfig().scale (new Vector3 (1.5f, 1.5f, 1f),false));
		// Waits 0.7 s, longer than the 0.2 s helper tween, before hiding.
		yield return new WaitForSeconds(0.7f);
		cutin_helper.renderer.enabled = false;
		cutin_ani5.renderer.enabled = false;
		cutin_efect5.renderer.enabled = false;
		cutin_efect5.transform.scaleTo(1f,1f);
		Efect_Ray.SendMessage("Fiver_Cnt");	//追加
		// Stage 5 always ends the chain, so all five slots are gathered.
		StartCoroutine(Cutin_metertotal5());	//加算処理（を追加するときサウンドセット必要）
		Manager.SendMessage("Speed_Fever");
		Efect_Ray.SendMessage("Fiever_Zero");
		Armin_Controller.SendMessage("Armin_A_SpeedUp");
		StartCoroutine(Recovery());
	}
	
	public IEnumerator Recovery() {	//ついかしました。
		
		// Runs straight to the end within one frame apart from the final yield. It restores the
		// recorded positions and clears the counter, so a new sequence starts from zero.
		Rrepeated_cnt = 0;
		helper1.transform.position = helper1_pos;
		helper2.transform.position = helper2_pos;
		wire1.transform.position = wire1_pos;
		wire1.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		// Undoes the width that WireWidth0 reduced to zero or below.
		wire1sprite.ClipRect = new Rect(0f , 0f , 1.0f , 1.0f);
		wire2.transform.position = wire2_pos;
		cutin_back.transform.position = cutin_back_pos;
		// The back's rotation is not recorded in Start, so it is set to a fixed 20° about z.
		cutin_back.transform.rotation = Quaternion.Euler(0f, 0f, 20f);
		cutin_helper.transform.position = cutin_helper_pos;
		cutin_helper.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		Ani_Controller.SendMessage("FeverEnd_Animation");
		yield return 0;
	}
	
	/// <summary>
	/// Reduces the clip width by elapsed time each frame, then invokes cb once if it is not null.
	/// </summary>
	public IEnumerator WireWidth0(tk2dClippedSprite sprite, float sec, System.Action cb) {
		float aTime = 0f;
		while (aTime < sec) {
			aTime += Time.deltaTime;
			// With sec = 1.1, the width is 0.5 after 0.6 s and drops to zero or just below on the
			// final frame. For the first 0.1 s it stays above 1.0, the full width that Recovery
			// restores.
			sprite.ClipRect = new Rect(0f, 0f, sec - aTime, 1.0f);
			yield return 0;
		}
		if (cb != null) cb();
		yield return 0;
	}
}

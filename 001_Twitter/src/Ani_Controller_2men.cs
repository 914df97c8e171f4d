/*
 * Runs a character, shown through the sprite in ani, through a looping script of named steps: it
 * runs in, lunges with a punch into one of three lanes, pulls back and pauses, and then starts
 * again. Step names are stored in attack_set_array, and attack_next invokes them one at a time.
 * Each step must end in a tween completion, a timed callback or a tk2d animation frame event that
 * calls attack_next again, or the loop stops. HandledAnimationEvent carries much of that flow: Run
 * clips start the Up tween, and the Punch clip picks the lane, lights warnings and enables a
 * collider. Flag setters such as Clear, Fiver_Start and Speed_Up change nothing at once; the loop
 * reads their values at its next attack_setup or attack_next. Foward_Support_Anime records where
 * the last step left the character and picks the row of the support or clear table.
 */
using UnityEngine;
using System.Collections;

public class Ani_Controller_2men : MonoBehaviour {

    /// <summary>
    /// Start reads ani and jumpefect, so both must be assigned before Start runs.
    /// </summary>
    private Ani ani;
    private void setAni(Ani o) { ani = o; }
    private Shadow shadow;
    private void setShadow(Shadow o) { shadow = o; }
    private Ani_jump_efect jumpefect;
    private void setAni_jump_efect(Ani_jump_efect o) { jumpefect = o; }

    /// <summary>
    /// Lane of the current punch: 0 centre, 1 left, 2 right. It is set at the Punch_diverging frame
    /// and read at punch_change.
    /// </summary>
    private int Attack_Pos;
    private int Attack_Cnt;
    /// <summary>
    /// Copy of the lane passed to Mud, Smoke and, for items, the Manager.
    /// </summary>
    public int Send_Pos;

    /// <summary>
    /// Speed level, kept between 0 and 4 by Speed_Up and Speed_Down. It shortens the Up tween and
    /// the punch timings.
    /// </summary>
    public int AnimeUp;
    private int Attack_Num;

    public float speed;
    public float speed_up;
    public float jump_speed;
    public float jump_yieldTime;
    public float punch_yieldTime; 
    public float boomeran_yieldTime; 
    public float shadow_speed; 
    public float jump_change_speed; 

    public Vector2 armin_pos;
    public Vector3 Boomeran_pos;

    public GameObject Manager;
    public GameObject Helper_Manager; 
    public GameObject Armin_Controller; 
    public GameObject Armin;
    public GameObject JumpEfect; 

    public GameObject Collider_C;
    public GameObject Collider_L;
    public GameObject Collider_R;
    public GameObject Collider_C_Bottom; 
    public GameObject Collider_L_Bottom;
    public GameObject Collider_R_Bottom; 

    public GameObject Mud;
    public GameObject Mud2; 

    public GameObject Smoke;
    public tk2dSprite SmokeSprite;

    public GameObject Shoot_Btn;

    public GameObject Efect_Ray;
    /// <summary>
    /// Chooses the centre punch clip only: 0 plays Punch_C, 1 plays Punch_R and 2 plays Punch_L.
    /// </summary>
    private int Camera_Pos;

    public GameObject Boomeran;
    public int Boomeran_Cnt;
    public GameObject Throw;

    /// <summary>
    /// Entries 0 to 2 are lane markers (left, centre, right), and entry 3 receives OnSound and
    /// OffSound.
    /// </summary>
    public GameObject[] Warning;

    public AudioClip sound_jump;
    public AudioClip sound_fall;
    public AudioClip sound_hand;
    public AudioClip sound_come;
    private bool GameOver = false; 

    public bool Collider_Flg = true;
    public bool FiverTime = false; 
    public bool Support = false; 
    public bool Support_Anime = false; 
    /// <summary>
    /// Set to 0 after Up, Down(10) or Punch_end, to 3 after Punch_Down or Down(15), and to 4 after
    /// Stay.
    /// </summary>
    public int Foward_Support_Anime = 0; 
    public bool Ray_flg = false;
    public bool Clear_flg = false; 
    public bool Clear_Anime = false; 
    public bool Clear_Logo = false; 
    public bool Item_flg = false; 

    /// <summary>
    /// Counts ShotBtnPush calls. Clear fires only when the count equals exactly 3, so later pushes
    /// do not fire it again.
    /// </summary>
    public int shotbtn_cnt = 0; 

    //attack
    public ArrayList attack_set_array;
    public int now_attack_point;
	/// <summary>
	/// Default loop: move in, punch, fall back to z 15 and wait one second. It has one row, so
	/// Random.Range always picks row 0.
	/// </summary>
	private string[][] attacks0 = new string[][] {
        new string[] { "UpPlayer","Punch","Punch_Down","Stay_wait1f"},
	};
    
    /// <summary>
    /// Support sequences, indexed by Foward_Support_Anime. Each ends with a five-second Stay, after
    /// which attack_next sends Wire_Action.
    /// </summary>
    private string[][] attacks_no = new string[][] {
        new string[] { "Down_Support","Stay_wait5f" },
        new string[] { "Jump_Down_Support","Stay_wait5f" },
        new string[] { "Stay_wait5f" },
        new string[] { "Stay_wait5f_Down" },
    };

    /// <summary>
    /// Clear sequences. They have five rows, so index 4 (left by Stay) is valid here without
    /// clamping and selects Stay_wait01f_bug.
    /// </summary>
    private string[][] attacks_clear = new string[][] {
        new string[] { "Down_Support","Stay_wait01f" },
        new string[] { "Jump_Down_Support","Stay_wait01f" },
        new string[] { "Stay_wait01f" },
        new string[] { "Stay_wait01f_Down" },
        new string[] { "Stay_wait01f_bug" }

    };

    void Start(){
        // Reset so that WaitForSeconds and the deltaTime-driven fades advance.
        Time.timeScale = 1; 
        attack_set_array = new ArrayList();
        // Assignment replaces any handler already set on these animators rather than adding to it.
        ani.AniSpriteAnimator.AnimationEventTriggered = 
                new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>(HandledAnimationEvent);
        jumpefect.jumpEfectAnimator.AnimationEventTriggered = 
                new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>(EfectAnimationEvent);

        Boomeran_pos = Boomeran.transform.position; 

        // Starts the intro, which ends in the first ani_attack and so begins the step loop.
        Start_Animation(); 
    }
    private void Start_Animation(){
        if (!this.GameOver){
            ani.AniSpriteAnimator.Play("Run15");
            // Fades the sprite up to full brightness while the character runs forward.
            StartCoroutine(GoRGBA255(ani.AniSprite, 2.0f, () =>
            {
            }));
            wait(1.0f, () => 
            {
                // Moves the character to z 15 over two seconds, waits one more second, then starts
                // attacking.
                Go.to(ani.transform,2,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,15)).onComplete(_ =>{
                    wait (1.0f, () => 
                    {
                        ani_attack();
                    });
                }));
            });
        }
    }
    /// <summary>
    /// Same retreat to z 43 with a dim as Clear_Animation, without disabling colliders and without
    /// the Clear_moji message.
    /// </summary>
    private void FeverEnd_Animation() {
        if (!this.GameOver) {
            ani.AniSpriteAnimator.Play("Run15");
            wait(1.0f, () =>
            {
                Go.to(ani.transform, 2, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 43)));
                StartCoroutine(GoRGBA40(ani.AniSprite, 2.0f, () =>
                {
                }));
            });
        }
    }
    private void Clear_Animation(){
        if (!this.GameOver){
            Collider_Flg = false; 
            ani.AniSpriteAnimator.Play("Run15");
            wait(1.0f, () => 
            {
                Go.to(ani.transform,2,new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,43)));
                StartCoroutine(GoRGBA40(ani.AniSprite, 2.0f, () =>
                {
                }));
                wait (2.0f, () => 
                {
                    // Two seconds after the retreat begins, the Manager is told to show the clear
                    // text.
                    this.Manager.SendMessage("Clear_moji");
                });
            });
        }
    }
    private void ani_attack(){
        if (!this.GameOver){
        // Read before attack_setup, because attack_setup clears these flags. If either was set,
        // attack_setup has already called attack_next, and a second call here would skip a step.
        bool started = Support || Clear_flg;
        attack_setup();
        if (!started) attack_next();
        }
    }

    private void attack_setup()
    {
        if (!this.GameOver){

        // Rebuilds the step list from index 0, abandoning anything left in the old one.
        attack_set_array.Clear();
        now_attack_point = 0;
        if (!Clear_flg) {
            if (!Support)
            {
                // Every speed level uses the same steps; AnimeUp only changes their timing.
                {
                    string[] nexts = attacks0[Random.Range(0, attacks0.Length)];
                    foreach (string next in nexts)
                    {
                        attack_set_array.Add(next);
                    }
                }
            }
            else
            {
                // Support is consumed here, and Support_Anime marks that the sequence now running
                // ends in Wire_Action.
                Support = false;
                Support_Anime = true;
                // Foward_Support_Anime indexes attacks_no, which has four rows (0 to 3); Stay sets
                // it to 4, which is held to the last row of this table.
                string[] nexts = attacks_no[Mathf.Min(Foward_Support_Anime, attacks_no.Length - 1)];
                foreach (string next in nexts)
                {
                    attack_set_array.Add(next);
                }
                // attack_next is called here to start the first step; ani_attack skips its own
                // call when a support sequence was pending.
                attack_next();
            }
        }
        else
        {
            // Clear_flg is consumed, and Clear_Anime makes the end of this sequence run
            // Clear_Animation.
            Clear_flg = false;
            Clear_Anime = true;
            string[] nexts = attacks_clear[Foward_Support_Anime];
            foreach (string next in nexts)
            {
                attack_set_array.Add(next);
            }
            // The clear sequence is likewise started only by this call.
            attack_next();
        }
        }
    }

	private void attack_next()
	{
        if (!this.GameOver){
            // A pending Clear_flg or Support takes priority: the current sequence is dropped and
            // attack_setup starts the special one at its first step.
            if (!Clear_flg)
            {
                if (!Support)
                {

                    // End of sequence. A normal loop restarts through ani_attack. A support
                    // sequence stops the loop after sending Wire_Action. A clear sequence runs
                    // Clear_Animation instead.
                    if (now_attack_point == attack_set_array.Count)
                    {
                        if (!Clear_Anime)
                        {
                            if (!Support_Anime)
                            {
                                ani_attack();
                            }
                            else
                            {
                                this.Helper_Manager.SendMessage("Wire_Action");
                                Support_Anime = false;
                            }
                        }
                        else
                        {
                            Clear_Animation();
                            Clear_Anime = false;
                        }
                    }
                    else
                    {
                        string next = (string)attack_set_array[now_attack_point];

                        // The index is advanced after Invoke is scheduled, so the step's own later
                        // call to attack_next reads the following entry.
                        Invoke(next, 0f);

                        now_attack_point++;
                    }
                }
                else
                {
                    attack_setup();
                }
            }
            else
            {
                attack_setup();
            }
        }
	}
    //color_transition
    public IEnumerator GoRGBA255(tk2dSprite sprite, float sec, System.Action cb)
    {
        // aTime grows by half of deltaTime, so the loop lasts about twice sec seconds.
        float aTime = 0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2f;
            // Iterations below 40 percent do not yield, so they all run in the first frame; the
            // visible fade runs from about 0.4 gray up to 1. The alpha is kept.
            if (aTime / sec > 0.4f)
            {
                sprite.color = new Color(aTime / sec, aTime / sec, aTime / sec, sprite.color.a);
                yield return 0;
            }
        }
        if (cb != null) cb();
        yield return 0;
    }

    public IEnumerator GoRGBA40(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0f;
        // Runs until aTime reaches 0.5, about one second at half of deltaTime, dimming RGB from 1
        // down to about 0.5 whatever sec is. The alpha is kept.
        while (aTime < 0.5f)
        {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(1f - aTime, 1f - aTime, 1f - aTime, sprite.color.a);
            yield return 0;
        }
        if (cb != null) cb();
        yield return 0;
    }

    //collider_flg
    private void Collider_False() {
        Collider_C_Bottom.transform.collider.enabled = false;
        Collider_L_Bottom.transform.collider.enabled = false;
        Collider_R_Bottom.transform.collider.enabled = false;

        Collider_C.transform.collider.enabled = false;
        Collider_L.transform.collider.enabled = false;
        Collider_R.transform.collider.enabled = false;
    }

    //上下
    private void Up(float upkyori){
        if (!this.GameOver && !this.FiverTime){
        // Example: at level 0, speed_up is 1.5, and moving from z 15 to z 2 takes 13 × 0.0230769 /
        // 1.5 = 0.2 s. At level 4 it takes 0.3 / 2.5 = 0.12 s.
        speed_up = (AnimeUp * 0.25f + 1.5f);
        speed = (ani.transform.position.z - upkyori) * 0.0230769230769f / speed_up;        

        // The step advances only when this tween completes, so while FiverTime is set the Up_Start
        // event moves nothing and the loop waits.
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, upkyori))
            .onComplete(_ => {
            Foward_Support_Anime = 0;
            attack_next();
        }));
        }
    }
    /// <summary>
    /// Does not call attack_next itself. The Run_Up or Run_Stay clip it plays must fire Up_Start or
    /// Up_Start_Stay, which runs Up, whose completion continues the script.
    /// </summary>
    private void UpPlayer(){
        if (!this.GameOver && !this.FiverTime){
            gameObject.audio.clip = sound_come;
            gameObject.audio.Play();
    		if (ani.transform.position.z >= 15){
    			ani.AniSpriteAnimator.Play("Run_Up");
    		}else{
    			ani.AniSpriteAnimator.Play("Run_Stay");
    		}
        }
    }

    private void Down(float downPosition){
        if (!this.GameOver){
        // One z unit takes 1/13 s, so going from z 2 to z 15 takes 1 s. A target behind the
        // current z gives a negative duration.
        speed = (downPosition - ani.transform.position.z) * 0.0769230769f;        
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, downPosition))
            .onComplete(_ => {
            // Exact comparison works because only the literals 15 and 10 are passed in.
            if (downPosition == 15f) {
                Foward_Support_Anime = 3;
            } else if (downPosition == 10f) {
                Foward_Support_Anime = 0;
            }
            attack_next();
        }));
        }
    }
    private void Down_Support(){
        if (!this.GameOver){
        // Same 1/13 s per unit as Down, always targeting z 15, and it leaves Foward_Support_Anime
        // unchanged.
        speed = (15 - ani.transform.position.z) * 0.0769230769f;        
        ani.AniSpriteAnimator.Play("Run_Back");
        Go.to(ani.transform, speed, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15))
            .onComplete(_ => {
                attack_next();
        }));
        }
    }
    private void Down15(){
        if (!this.GameOver){
        Down(15f);
        ani.AniSpriteAnimator.Play("Run_Back");
        }
    }

    private void Down10(){
        if (!this.GameOver){
        Down(10f);

        ani.AniSpriteAnimator.Play("Run5");
        }
    }

    private void Stay(float wait_num){
        if (!this.GameOver){

        // Exact float comparison: any z other than exactly 15, such as 15.1 after
        // Stay_wait01f_bug, plays Run5.
        if (ani.transform.position.z == 15f){
            ani.AniSpriteAnimator.Play("Run15");
        }else{
            ani.AniSpriteAnimator.Play("Run5");
        }
        wait(wait_num,()=>{
            // Marks a finished pause so that the next support or clear table picks its last row
            // (index 4, clamped to 3 for attacks_no).
            Foward_Support_Anime = 4;
            attack_next();
        });
        }
    }
    private void Stay_wait03f(){
        Stay(0.3f);
    }
    private void Stay_wait05f(){
        Stay(0.5f);
    }
    private void Stay_wait1f()
    {
        Stay(1.0f);
    }
    private void Stay_wait2f()
    {
        Stay(2.0f);
    }
    private void Stay_wait5f(){
        ani.AniSpriteAnimator.Play("Run15");        
        Stay(5f);
    }
    private void Stay_wait5f_Down(){
        Stay(5f);
    }
    private void Stay_wait01f()
    {
        ani.AniSpriteAnimator.Play("Run15");        
        // Waits half a second, the same as Stay_wait05f, after first playing Run15.
        Stay(0.5f);
    }
    private void Stay_wait01f_Down()
    {
        Stay(0.5f);
    }
    private void Stay_wait01f_bug()
    {
        // Nudges z to 15.1 over 0.1 s and continues after 0.1 s without calling Stay, so
        // Foward_Support_Anime and the GameOver check are not touched.
        Go.to(ani.transform, 0.1f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15.1f)));
        wait(0.1f, () => {
            attack_next();
        });
    }


    void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        if (!this.GameOver) {
        // Running clips carry the movement and sound cues, the Punch clip decides the lane, and
        // the follow-up punch clips finish the punch.
        if (clip.name == "Run_Up" || clip.name == "Run_Back" || clip.name == "Run5" || clip.name == "Run15" || clip.name == "Run_Stay") {
            tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
            if (frame.eventInfo == "Up_Start"){
                Up(2f);
            }
        // Forces Run5 before moving, so the clip does not depend on what was playing.
        if (frame.eventInfo == "Up_Start_Stay") {
            ani.AniSpriteAnimator.Play("Run5");
        Up(2f);
        }
        // Ray_flg is raised by each Speed_Up, so the ray effect is shown once per speed increase.
        if (frame.eventInfo == "Ray_Cast" && Ray_flg){
            Efect_Ray.SendMessage("EfectRay_Enabled_True");
            Ray_flg = false;
        }
        if (frame.eventInfo == "Shock_H0" || frame.eventInfo == "Shock_H1"){
            Manager.SendMessage("Back_shock_once");
        }
        if (frame.eventInfo == "Sound0"){
            Manager.SendMessage("Sound_PlayAshi");
        }

        }else if (clip.name == "Punch"){
            tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
            if (frame.eventInfo == "Punch_diverging"){
                armin_pos = Armin.transform.position;
                Warning[3].SendMessage("OnSound");
                // Example: x 0.5 is the centre lane (0), x -2 is left (1), and x 1.25 or more is
                // right (2). An x of exactly -1.25 matches no branch, so Attack_Pos keeps its old
                // value and no marker is lit.
                if (armin_pos.x < 1.25 && armin_pos.x > -1.25){
                    Attack_Pos = 0;
                    Warning[1].transform.renderer.enabled = true;
                }else if (armin_pos.x < -1.25){
                    Attack_Pos = 1;
                    Warning[0].transform.renderer.enabled = true;
                }else if (armin_pos.x > -1.25){
                    Attack_Pos = 2;
                    Warning[2].transform.renderer.enabled = true;
                }
            }
            if (frame.eventInfo == "punch_change"){
                Warning[3].SendMessage("OffSound");
                // Hides all three lane markers before the punch lands.
                for (int i = 0; i <= 2; i++){
                    Warning[i].transform.renderer.enabled = false;
                }
                if (Attack_Pos == 0){
                    if (Camera_Pos == 0){
                        ani.AniSpriteAnimator.Play("Punch_C");
                    }else if (Camera_Pos == 1){
                        ani.AniSpriteAnimator.Play("Punch_R");
                    }else if (Camera_Pos == 2){
                        ani.AniSpriteAnimator.Play("Punch_L");
                    }
		            // The lane's hit collider is enabled only while Collider_Flg holds (it is off
		            // during clear and support). The ground effects in Punch_jimen run either way.
		            if (Collider_Flg) {
		                Collider_C.transform.collider.enabled = true;
		            }
                    Punch_jimen(0);
                }else if (Attack_Pos == 1){
                    ani.AniSpriteAnimator.Play("Punch_L");
		            if (Collider_Flg) {
		                Collider_L.transform.collider.enabled = true;
		            }
                    Punch_jimen(1);
                }else if (Attack_Pos == 2){
                    ani.AniSpriteAnimator.Play("Punch_R");
		            if (Collider_Flg) {
			            Collider_R.transform.collider.enabled = true;
		            }
                    Punch_jimen(2);
                }
            }
        }else if (clip.name == "Punch_C" || clip.name == "Punch_L" || clip.name == "Punch_R" || clip.name == "Punch_Back"){
            tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
            if (frame.eventInfo == "Back_shock_once"){
               Manager.SendMessage("Back_shock_once");
            }
            if (frame.eventInfo == "punch_back"){
                ani.AniSpriteAnimator.Play("Punch_Back");
            }
            // The punch clip's last event resumes the script, normally with Punch_Down next.
            if (frame.eventInfo == "punch_end"){
                Punch_end();
            }
        }}
    }
    void EfectAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        if (!this.GameOver) {
            if (clip.name == "Jump_Efect") {
                tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
                // When the jump effect reaches this frame, the character switches to Jump_Stand
                // and the effect object is told to start fading.
                if (frame.eventInfo == "Jump_Stand") {
                    ani.AniSpriteAnimator.Stop();
                    ani.AniSpriteAnimator.Play("Jump_Stand");
                    JumpEfect.SendMessage("Transparent_Start");
                }
            }
        }
    }

    /// <summary>
    /// Camera_Pos only matters for centre punches, where it picks the mirrored clip.
    /// </summary>
    private void Punch_Center(){
        Camera_Pos = 0;
    }

    private void Punch_Left(){
        Camera_Pos = 1;
    }

    private void Punch_Right(){
        Camera_Pos = 2;
    }

    private void Punch(){
        if (!this.GameOver){
        StartCoroutine(PunchStart());    
        }
    }
    public IEnumerator PunchStart(){
        if (!this.GameOver){
            // Example: level 0 gives 0.95 s and level 4 gives 0.75 s. Punch_Down reuses this
            // value, so the Punch step must run before it.
            punch_yieldTime = 0.95f - AnimeUp * 0.05f;

            yield return new WaitForSeconds(1f);
            
            ani.AniSpriteAnimator.Play("Punch");
            // The lunge is chained: 0.05 s to z 1, punch_yieldTime to z 3, then punch_yieldTime -
            // 0.6 to z 10 (0.35 s at level 0, 0.15 s at level 4).
            GoTween retreat1 = Go.to(ani.transform, 0.05f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,1)));
            GoTween retreat2 = Go.to(ani.transform, punch_yieldTime, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,3)));
            GoTween retreat3 = Go.to(ani.transform, punch_yieldTime - 0.6f, new GoTweenConfig().position(new Vector3(ani.transform.position.x,ani.transform.position.y,10)));
            GoTweenChain chain = new GoTweenChain()
            .append(retreat1)
            .append(retreat2)
            .append(retreat3);
            chain.play();
        }
    }
    private void Punch_jimen(int Attack_Pos){
        if (!this.GameOver){
            gameObject.audio.clip = sound_hand;
            gameObject.audio.Play();
            Send_Pos = Attack_Pos;
            // Mud and smoke are reset to their start pose each punch, then given the lane so that
            // they can place and animate themselves.
            Mud.transform.position = new Vector3 (Mud.transform.position.x,-6,1);

            Smoke.transform.localScale = new Vector3(0.15f, 0.15f, 1);
            SmokeSprite.color = new Color(1f, 1f, 1f, 1.0f);
            Smoke.transform.position = new Vector3 (Smoke.transform.position.x,-6,-1);

            Mud.transform.renderer.enabled = true;
            Smoke.transform.renderer.enabled = true;

            Mud.SendMessage("Mud_Punishing",Send_Pos);
            Smoke.SendMessage("Scale_Bigger",Send_Pos);

            // The hit window lasts 0.25 s. After it, all three colliders are turned off, whichever
            // lane was enabled. A pending item is delivered to the Manager for this lane only
            // once.
            wait(0.25f,()=>{
                //Collider judgement
                if (Item_flg) {
                    Manager.SendMessage("Bullet_Lift_Came", Send_Pos);
                    Item_flg = false;
                }

                Collider_C.transform.collider.enabled = false;
                Collider_L.transform.collider.enabled = false;
                Collider_R.transform.collider.enabled = false;
            });
        }
    }
    private void Punch_end(){
        if (!this.GameOver){
        // Resetting to 0 means a support or clear raised mid-punch uses the first row of its
        // table.
        Foward_Support_Anime = 0;
        attack_next();
        }
    }
    private void Punch_Down(){
        if (!this.GameOver){
        ani.AniSpriteAnimator.Play("Punch_Run_Back");

        // Returns to z 15 in punch_yieldTime - 0.2 s (0.75 s at level 0, 0.55 s at level 4), then
        // records position 3 and continues.
        Go.to(ani.transform, punch_yieldTime - 0.2f, new GoTweenConfig().position(new Vector3(ani.transform.position.x, ani.transform.position.y, 15f))
            .onComplete(_ => {
            Foward_Support_Anime = 3;
            attack_next();
        }));    
        }
    }

    private void Speed_Up(){
        // The guard allows increments from 0 to 3, so AnimeUp tops out at 4. The camera receives
        // each new level.
        if (AnimeUp <= 3){
            AnimeUp++;
            Ray_flg = true;
            Camera.main.SendMessage("AnimeSpeed", AnimeUp);
        }
    }

    private void Speed_Down(){
        if (AnimeUp > 0){
            AnimeUp--;
            Camera.main.SendMessage("AnimeSpeed", AnimeUp);
        }
    }

    /// <summary>
    /// Takes effect at the next attack_setup or attack_next, which switches to the clear table.
    /// </summary>
    private void Clear() {
        Clear_flg = true;
        Collider_Flg = false;
    }

    private void Fiver_Start() {
        // Support makes the next attack_next drop the current sequence for a support one, which
        // ends by sending Wire_Action and does not restart the loop.
        Support = true;
        Collider_Flg = false;
    }
    private void Fiver_End() {
        FiverTime = false;
            Collider_Flg = true;
        // Three seconds after colliders are restored, the intro replays and restarts the attack
        // loop.
        wait(3f, () =>
        {
            Start_Animation();
        });
    }

    private void ShotBtnPush(){
        shotbtn_cnt++;
        if (shotbtn_cnt == 3){
            Clear();
        }
    } 

    private void Item_Come() {
        // Consumed by the next punch landing in Punch_jimen.
        Item_flg = true; 
    }

    private void wait(float sec, System.Action cb)
    {
        // The callback runs after scaled time and rides a coroutine on this component, so it is
        // lost if the coroutine stops before then.
        StartCoroutine(myWaitForSeconds(sec, cb));
    }
	private IEnumerator myWaitForSeconds(float sec, System.Action cb)
	{
		yield return new WaitForSeconds(sec);
		if (cb != null) cb();
}
}

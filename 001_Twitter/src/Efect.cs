/*
 * Runs a tk2d sprite effect whose behavior depends on the GameObject's name. Objects named
 * "GussEfect" or "GussaHmon" hook their animator's frame events in Start, and
 * HandledAnimationEvent then plays sound, shows a three-sprite gauge, and scales or fades the main
 * Sprite. The methods that take a position move the object to one of five x positions with a
 * matching tilt, then grow, fade and hide it. Every fade goes through the GoAlpha coroutines,
 * whose completion callbacks let steps be chained, and wait defers work through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Prime31;

public class Efect : MonoBehaviour
{
    public bool big,alpha;
    public int color;
    public GameObject Meter;
    public float Pos;
    public tk2dSprite Sprite;
    public tk2dSpriteAnimator Guss_Shot_Efect,Guss_Hamon_Efect;
    public tk2dSprite[] Gussmeter;
    public Vector3 GussmeterPos;
    public float aTime = 1f;

    /// <summary>
    /// Only these two object names get an event handler, so any other object using this script
    /// ignores animation events. GussmeterPos is captured only in the Play_View scene.
    /// </summary>
    void Start () {
        if(name == "GussEfect"){
            Guss_Shot_Efect.AnimationEventTriggered = HandledAnimationEvent;
            if(Application.loadedLevelName == "Play_View"){
                GussmeterPos = Gussmeter[0].transform.localPosition;
            }
        }

        if(name == "GussaHmon"){
            Guss_Hamon_Efect.AnimationEventTriggered = HandledAnimationEvent;
        }
    }

    /// <summary>
    /// Values outside 0 to 3 still update color but leave the sprite tint as it was. The stored
    /// color later picks the gauge sprite and is the value sent with ScoreShoot.
    /// </summary>
    void ColorChange(int color_){
        color = color_;
        if(color == 0){
            Sprite.color = new Color(255,255,255,255);
        }
        else if(color == 1){
            Sprite.color = new Color(0,255,0,255);
        }
        else if(color == 2){
            Sprite.color = new Color(255,0,0,255);
        }
        else if(color == 3){
            Sprite.color = new Color(255,255,0,255);
        }
    }

    void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
        // Only these two clips are handled, and within them only the "scale" and "SmokePunishing"
        // event strings have an effect.
        if(clip.name == "SmokeBullet" || clip.name == "Efect_hamon"){
            tk2dSpriteAnimationFrame frameIn = clip.GetFrame(frameNo);
            if (frameIn.eventInfo == "scale") {
                if(name == "GussEfect"){
                    audio.Play();
                    // The sprite name is "cut_in" plus the color, so color 2 gives "cut_in2".
                    // Color 0 keeps the current sprite and also skips showing the gauge below.
                    if(color == 1) Gussmeter[1].SetSprite("cut_in" + color);
                    else if(color == 2) Gussmeter[1].SetSprite("cut_in" + color);
                    else if(color == 3) Gussmeter[1].SetSprite("cut_in" + color);

                    if(color != 0){
                        // Gussmeter needs at least three entries. All three are shown here and are
                        // hidden again when the tween in Gussmeter_Hidden finishes.
                        for(int i=0;i<=2;i++){
                            Gussmeter[i].renderer.enabled = true;
                        }
                        Gussmeter_Hidden();
                    }
                }
                // The scale tween runs for any object reaching a "scale" frame, not only
                // GussEfect. The scaleTo call in Defalut_Scale brings the scale back to 1.
                Go.to(Sprite.transform,0.3f,new GoTweenConfig().scale(new Vector3(1.5f,1.2f,1),false));
            }
            if (frameIn.eventInfo == "SmokePunishing"){
                // Both start together. The fade lasts about 0.6 seconds because GoAlpha0 advances
                // at half the frame time, while Defalut_Scale hides the renderer after 0.4.
                StartCoroutine(GoAlpha0(Sprite,0.3f,()=>{}));
                StartCoroutine(Defalut_Scale());
            }
        }
    }


    /// <summary>
    /// Slides the first gauge sprite up to y 0.45 over 0.8 seconds. Its completion callback hides
    /// all three sprites, reports the color to Meter, and puts the sprite back at y 0.35 with scale
    /// 1, so the next shot starts from the same place.
    /// </summary>
    void Gussmeter_Hidden(){
        Go.to(Gussmeter[0].transform,0.8f,new GoTweenConfig()
            .localPosition(new Vector3(0.18f,0.45f,1.1f),false)
            .onComplete((AbstractGoTween c) => {
                for(int i=0;i<=2;i++){
                    Gussmeter[i].renderer.enabled = false;
                }
               
                Meter.SendMessage("ScoreShoot",color);
                Gussmeter[0].transform.scaleTo(1,1,false);
                Gussmeter[0].transform.localPosition = new Vector3(0.18f,0.35f,1.1f);
            })
        );
    }

    /// <summary>
    /// The fade-in starts while the renderer is off, so the sprite is back at full alpha before
    /// anything enables it again.
    /// </summary>
    public IEnumerator Defalut_Scale(){
        yield return new WaitForSeconds(0.4f);
        Sprite.transform.renderer.enabled = false;
        StartCoroutine(GoAlpha255(Sprite,0.1f,()=>{}));
        Sprite.transform.scaleTo(1,1,false);
    }

    /// <summary>
    /// Flickers the sprite twice. Each step starts the next one from its completion callback, so
    /// the four steps run in sequence rather than all at once.
    /// </summary>
    void Damage_Efect(){
        StartCoroutine(GoAlpha40(Sprite,0.15f,()=>{
            StartCoroutine(GoAlpha0(Sprite,0.1f,()=>{
                StartCoroutine(GoAlpha40(Sprite,0.15f,()=>{StartCoroutine(GoAlpha0(Sprite,0.1f,()=>{}));}));
            }));
        }));
    }
    
    void Scale_Bigger(int Send_Pos){

    
        // Positions 0 and 5 both center the object, and 1 to 4 pick an x of -1.5, 1.5, 1 or -1.
        // Positions at x 0 or less get the 335/180 rotation and those to the right get 25/0. Any
        // other value keeps the current position and rotation.
        if(Send_Pos == 0 || Send_Pos == 5){
            transform.position = new Vector3(0,transform.position.y,transform.position.z);
            transform.rotation = Quaternion.Euler(335,180,0);
        }
        else if(Send_Pos == 1){
            transform.position = new Vector3(-1.5f,transform.position.y,transform.position.z);
            transform.rotation = Quaternion.Euler(335,180,0);
        }
        else if(Send_Pos == 2){
            transform.position = new Vector3(1.5f,transform.position.y,transform.position.z);
            transform.rotation = Quaternion.Euler(25,0,0);
        }
        else if(Send_Pos == 3){
            transform.position = new Vector3(1f,transform.position.y,transform.position.z);
            transform.rotation = Quaternion.Euler(25,0,0);
        }
        else if(Send_Pos == 4){
            transform.position = new Vector3(-1,transform.position.y,transform.position.z);
            transform.rotation = Quaternion.Euler(335,180,0);
        }
        // After growing to 0.6 in 0.15 seconds, the sprite fades for about 1.2 seconds (twice the
        // 0.6 passed in). It is then hidden, has its alpha reset and shrinks back to 0.15, ready
        // for the next call while it is invisible.
        Go.to(transform,0.15f,new GoTweenConfig().scale(new Vector3(0.6f,0.6f,1),false)
        .onComplete((AbstractGoTween theTween) => {
                StartCoroutine(GoAlpha0(Sprite,0.6f,()=>{
                    renderer.enabled = false;
                    Sprite.color = new Color(Sprite.color.r,Sprite.color.g,Sprite.color.b,255);
                    transform.scaleTo(0.15f,0.15f,false);
                }));
            }));
    }
    
    void Mud_Punishing(int Send_Pos){
        // Uses the same position table as Scale_Bigger, except that positions 3 and 4 swap
        // rotations here. The position is kept in Pos.
        Pos = Send_Pos;
        if(Send_Pos == 0 || Send_Pos == 5){
            transform.position = new Vector3(0,transform.position.y,transform.position.z);
            transform.rotation = Quaternion.Euler(335,180,0);
        }
        else if(Send_Pos == 1){
            transform.position = new Vector3(-1.5f,transform.position.y,transform.position.z);
            transform.rotation = Quaternion.Euler(335,180,0);
        }
        else if(Send_Pos == 2){
            transform.position = new Vector3(1.5f,transform.position.y,transform.position.z);
            transform.rotation = Quaternion.Euler(25,0,0);
        }
        else if(Send_Pos == 3){
            transform.position = new Vector3(1,transform.position.y,transform.position.z);
            transform.rotation = Quaternion.Euler(335,180,0);
        }
        else if(Send_Pos == 4){
            transform.position = new Vector3(-1,transform.position.y,transform.position.z);
            transform.rotation = Quaternion.Euler(25,0,0);
        }
        // After 0.3 seconds of scaled time the sprite fades for about 0.4 seconds. Its alpha is
        // then restored before the renderer is turned off.
        wait(0.3f,()=>{
            StartCoroutine(GoAlpha0(Sprite,0.2f,()=>{
                Sprite.color = new Color(Sprite.color.r,Sprite.color.g,Sprite.color.b,255);
                renderer.enabled = false;
            }));
        });
    }

    void Mud_Punishing2(int Send_Pos){

        // Takes a position like Mud_Punishing but ignores it, running only the delayed fade and
        // hide wherever the object already is.
        wait(0.3f,()=>{
            StartCoroutine(GoAlpha0(Sprite,0.2f,()=>{
                Sprite.color = new Color(Sprite.color.r,Sprite.color.g,Sprite.color.b,255);
                renderer.enabled = false;
            }));
        });
    }

    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec ,Action cb){
        float aTime = 0f;
        // Alpha is written as sec minus the elapsed time rather than as a fraction, and the
        // elapsed time grows by half the frame time. For sec 0.3, the alpha starts just under 0.3
        // and reaches about 0 after roughly 0.6 seconds of scaled time.
        while(aTime < sec){
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec - aTime);
            yield return 0;
        }
        
        if(cb != null) cb();
        yield return 0;
    }

    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec ,Action cb){
        float aTime = 0f;
        // Alpha is the elapsed time divided by sec, so it rises from near 0 to about 1. As in
        // GoAlpha0, the loop takes about twice sec to finish.
        while(aTime < sec){
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime / sec);
            yield return 0;
        }
        
        if(cb != null) cb();
        yield return 0;
    }

    public IEnumerator GoAlpha40(tk2dSprite sprite, float sec ,Action cb){
        float aTime = 0f;
        // The elapsed time grows by two thirds of the frame time, and alpha is written only while
        // it is at or below 0.2. It therefore climbs to just above 0.2 and then holds. For sec
        // 0.15 the loop lasts about 0.225 seconds, and if alpha starts above 0.2 it only waits.
        while(aTime < sec){
            aTime += Time.deltaTime / 1.5f;
            if(sprite.color.a <= 0.2f){
                sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime / sec);
                yield return 0;
            }
            else {
               yield return 0; 
            }
        }
       
        if(cb != null) cb();
        yield return 0;
    }
    void wait(float sec,Action cb){
        StartCoroutine(myWaitForSeconds(sec,cb));
    }
    IEnumerator myWaitForSeconds(float sec,Action cb){
        // WaitForSeconds follows Time.timeScale, so any slowdown lengthens these delays.
        yield return new WaitForSeconds(sec);
        if(cb != null) cb();
    }
}

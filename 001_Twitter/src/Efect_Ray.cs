/*
 * Plays flashing light-ray bursts on two sets of four sprites. Fiver_Cnt queues bursts by raising
 * EfectRay_Cnt, and Fiever_Zero starts a coroutine that plays one burst on the second set, lowers
 * the count and restarts itself. Once the count is zero, it sends Manager one of two end messages
 * depending on the scene. EfectRay_Enabled_True plays a single burst on the first set, with a
 * sound at each step.
 */
using UnityEngine;
using System.Collections;
using System;

public class Efect_Ray : MonoBehaviour{
    public GameObject Manager;
    public GameObject[] Obj_EfectRay,Obj_EfectRay2;
    public tk2dSprite[] EfectRay,EfectRay2;
    public int EfectRay_Cnt;

	void Fiver_Cnt(){
        EfectRay_Cnt ++;
	}

	void Fiever_Zero(){
		StartCoroutine(Fiever_EfectRay_Enabled_True());
    }

    public IEnumerator Fiever_EfectRay_Enabled_True(){
		// Each burst is about 0.6 seconds of flashing followed by a 0.5 second pause. Counts added
		// while a burst runs are also played before the end message; with EfectRay_Cnt at 2, two
		// bursts play and then the message is sent.
		if(EfectRay_Cnt > 0){
			// Both ray arrays need at least four entries, since every loop touches indexes 0 to 3.
			for(int i=0;i<=3;i++){
				Obj_EfectRay2[i].renderer.enabled = true;
				// Each fade lasts about 0.2 seconds but the steps are 0.1 apart, so consecutive
				// fades and rises overlap and both write the same sprite's alpha.
				StartCoroutine(GoAlpha0(EfectRay2[i],0.1f,()=>{}));
            }
            audio.Play();
            yield return new WaitForSeconds(0.1f);
			
            for(int i=0;i<=3;i++){
                StartCoroutine(GoAlpha255(EfectRay2[i],0.1f,()=>{}));
            }
            yield return new WaitForSeconds(0.1f);
			
            for(int i=0;i<=3;i++){
                StartCoroutine(GoAlpha0(EfectRay2[i],0.1f,()=>{}));
            }
            yield return new WaitForSeconds(0.1f);
			
            for(int i=0;i<=3;i++){
                StartCoroutine(GoAlpha255(EfectRay2[i],0.1f,()=>{}));
            }
            yield return new WaitForSeconds(0.1f);

            for(int i=0;i<=3;i++){
                StartCoroutine(GoAlpha0(EfectRay2[i],0.1f,()=>{}));
            }
            yield return new WaitForSeconds(0.1f);
			
			for(int i=0;i<=3;i++){
                StartCoroutine(GoAlpha255(EfectRay2[i],0.1f,()=>{}));
            }
            yield return new WaitForSeconds(0.1f);
			
			for(int i=0;i<=3;i++){
                Obj_EfectRay2[i].renderer.enabled = false;
            }
            EfectRay_Cnt--;
            yield return new WaitForSeconds(0.5f);

            // This starts a new coroutine rather than nesting, so the current one simply ends
            // after this call.
            Fiever_Zero();
			
		} else{
			// The Play_View scene gets Speed_Fever_End, and any other scene gets Clear_moji.
			if(Application.loadedLevelName != "Play_View"){
                Manager.SendMessage("Clear_moji");
            }
            else Manager.SendMessage("Speed_Fever_End");
        }
	}

	public IEnumerator EfectRay_Enabled_True(){
		//まず、光の配置
		for(int i=0;i<=3;i++){
			Obj_EfectRay[i].renderer.enabled = true;
			StartCoroutine(GoAlpha0(EfectRay[i],0.1f,()=>{}));
        }
        audio.Play();
        yield return new WaitForSeconds(0.1f);
		//そうして点滅
		//点灯
		for(int i=0;i<=3;i++){
            StartCoroutine(GoAlpha255(EfectRay[i],0.1f,()=>{}));
        }
        audio.Play();
        yield return new WaitForSeconds(0.1f);
		//消灯
		for(int i=0;i<=3;i++){
            StartCoroutine(GoAlpha0(EfectRay[i],0.1f,()=>{}));
        }
        audio.Play();
        yield return new WaitForSeconds(0.1f);
		//点灯、、、それの繰り返し
		for(int i=0;i<=3;i++){
            StartCoroutine(GoAlpha255(EfectRay[i],0.1f,()=>{}));
        }
        audio.Play();
        yield return new WaitForSeconds(0.1f);
		
		for(int i=0;i<=3;i++){
            StartCoroutine(GoAlpha0(EfectRay[i],0.1f,()=>{}));
        }
        audio.Play();
        yield return new WaitForSeconds(0.1f);
		
		for(int i=0;i<=3;i++){
            // The last fade is started, but the renderers are disabled in the same loop, so the
            // fade runs on hidden sprites.
            StartCoroutine(GoAlpha0(EfectRay[i],0.1f,()=>{}));
			Obj_EfectRay[i].renderer.enabled = false;
        }
	}

	//アルファ操作
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec ,Action cb){
        // This alpha coroutine and GoAlpha255 match the ones in Efect: each takes about twice sec,
        // and this one uses sec minus the elapsed time as the alpha.
        float aTime = 0f;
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
        while(aTime < sec){
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime / sec);
            yield return 0;
        }
        if(cb != null) cb();
        yield return 0;
    }

    void wait(float sec,Action cb){
        StartCoroutine(myWaitForSeconds(sec,cb));
    }
    IEnumerator myWaitForSeconds(float sec,Action cb){
        yield return new WaitForSeconds(sec);
        if(cb != null) cb();
    }
}

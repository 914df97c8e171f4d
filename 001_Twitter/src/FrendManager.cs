/*
 * Plays a short slow-motion cut-in. FrendCutinStart drops Time.timeScale to 0.15, stretches the
 * first of five objects and then shows the other four. FrendCutinEnd hides all five, resets the
 * scale and restores normal speed.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Prime31;

public class FrendManager : MonoBehaviour{
    public GameObject[] FrendItem;

    void FrendCutinStart(){
        Time.timeScale = 0.15f;
        FrendItem[0].transform.renderer.enabled = true;
        Go.to(FrendItem[0].transform,0.02f,new GoTweenConfig().scale(new Vector3(1,8,1),false)
        .onComplete((AbstractGoTween c)=>{
            for(int i = 1; i <= 4; i ++){
                FrendItem[i].transform.renderer.enabled = true;
                // The end coroutine is started once per loop pass, four times in all. They all
                // wait the same time, so they finish together.
                StartCoroutine(FrendCutinEnd());
            }
        }));
    }

     IEnumerator FrendCutinEnd(){
        // This wait is in scaled time, so at 0.15 it lasts about 1.3 real seconds.
        yield return new WaitForSeconds(0.2f);
        for(int i = 0; i <= 4; i ++){
            FrendItem[i].transform.renderer.enabled = false;
        }
        FrendItem[0].transform.localScale = new Vector3(1,1,1);
        Time.timeScale = 1f;
     }
}

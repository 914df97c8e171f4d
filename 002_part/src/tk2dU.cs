using UnityEngine;

[System.Serializable]
public class Tk2dU : MonoBehaviour
{
    // Use this for initialization
	public virtual void  Start (){
        // Reading material gives this renderer its own copy, so only this object turns black.
        this.transform.renderer.material.color = Color.black;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	}
}

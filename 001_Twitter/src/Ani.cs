/*
 * On Awake, hands itself to the controller object through a message named "set" plus its class
 * name.
 */
using UnityEngine;

public class Ani : MonoBehaviour {
	public tk2dSprite AniSprite;
	public tk2dSpriteAnimator AniSpriteAnimator;
	public GameObject Ani_Controller; 
	// Use this for initialization
	void Awake () {
		Ani_Controller.SendMessage("set"+this.GetType().Name, this );

	}

}

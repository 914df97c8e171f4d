/*
 * Pulses a sprite's alpha between 0 and 1 without end, changing it by 0.01 per frame, so each fade
 * takes about 100 frames.
 */
using UnityEngine;

public class TutoTextAlpha : MonoBehaviour 
{

	public tk2dSprite Sprite;
	public float coloralpha;
	public Color colorsprite; 


	public bool alpha0;
	public bool alpha255;

	
	// Use this for initialization
	void Start () 
	{
		coloralpha = 0.01f;
		colorsprite = Sprite.color;
		alpha0 = true;

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (alpha0)
		{
			// colorsprite holds the working alpha. At each end it is clamped and the direction
			// flags swap, so the other branch starts in that same frame.
			if(colorsprite.a > 0.0f)
			{
				colorsprite.a -= coloralpha;
				Sprite.color = new Color(colorsprite.r, colorsprite.g, colorsprite.b, colorsprite.a);
			}
			else
			{
				
				Sprite.color = new Color(colorsprite.r, colorsprite.g, colorsprite.b, 0.0f);
				colorsprite.a = 0.0f;
				alpha0 = false;
				alpha255 = true;
			}
		}
		if (alpha255)
		{
			if(colorsprite.a <1.0f)
			{
				colorsprite.a += coloralpha;
				Sprite.color = new Color(colorsprite.r, colorsprite.g, colorsprite.b, colorsprite.a);
			}
			else
			{
				Sprite.color = new Color(colorsprite.r, colorsprite.g, colorsprite.b, 1.0f);
				colorsprite.a = 1.0f;
				alpha0 = true;
				alpha255 = false;
			}
		}

	}
}

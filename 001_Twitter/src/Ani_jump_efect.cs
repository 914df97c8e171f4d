/*
 * Shows and fades a jump effect sprite on messages from the controller, which receives this
 * component on Awake; the fade length comes from the last value passed to Up_Distance.
 */
using UnityEngine;
using System.Collections;

public class Ani_jump_efect : MonoBehaviour 
{
    public tk2dSprite jumpEfectSprite;
    public tk2dSpriteAnimator jumpEfectAnimator;

    public GameObject Ani_Controller;
    public float speed = 0;

    void Awake()
    {
        // Looks up the sprite and animator before registering, so the controller receives filled
        // references.
        jumpEfectSprite = GetComponent<tk2dSprite>();
        jumpEfectAnimator = GetComponent<tk2dSpriteAnimator>(); 
        Ani_Controller.SendMessage("set" + GetType().Name, this);
    }

    void Up_Distance(float Distance)
    {
        speed = Distance;
    }

    void Transparent_Start()
    {
        // Only the exact values 15, 10 and 5 start a fade; any other speed leaves the sprite as it
        // is.
        if (speed == 15)
        {
            StartCoroutine(GoAlpha0(jumpEfectSprite, 0.5f, () => { }));
        }
        else if (speed == 10)
        {
            StartCoroutine(GoAlpha0(jumpEfectSprite, 0.3f, () => { }));
        }
        else if (speed == 5)
        {
            StartCoroutine(GoAlpha0(jumpEfectSprite, 0.2f, () => { }));
        }
    }

     void Renderer_True()
    {
        // Restores full alpha first, since a finished fade leaves it near zero; Stop then Play
        // restarts the clip from its first frame.
        jumpEfectSprite.color = new Color(jumpEfectSprite.color.r, jumpEfectSprite.color.g, jumpEfectSprite.color.b, 1);
        transform.renderer.enabled = true;
        jumpEfectAnimator.Stop();
        jumpEfectAnimator.Play("Jump_Efect");
    }

    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        while (aTime < sec)
        {
            // Time advances at half rate, so a fade of sec lasts 2 × sec seconds; with sec 0.5 the
            // alpha starts near 0.5 and reaches 0 after one second.
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
            yield return 0;
        }

        if (cb != null)
            cb();

        yield return 0;
    }

    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            // Alpha climbs as aTime / sec, reaching 1 after 2 × sec seconds.
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }

        if (cb != null)
            cb();

        yield return 0;
    }


}

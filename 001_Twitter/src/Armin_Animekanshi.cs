/*
 * Chains the player's sprite animation clips from frame events, looping a middle clip a fixed
 * number of times before moving to its end clip. When a frame event asks for it, the object is
 * also tweened to a fixed position. One loop counter is shared by both clip chains.
 */
using UnityEngine;


public class Armin_Animekanshi : MonoBehaviour 
{
    public GameObject Player;
    public GameObject Ani_Controller;

    public tk2dSpriteAnimator Player_A;

    /// <summary>
    /// Counts loop events; reset to 0 each time a chain leaves its loop.
    /// </summary>
    public int loopcnt = 0;

	// Use this for initialization
	void Start () 
    {
        // Assigning the delegate replaces any handler set earlier on this animator.
        Player_A.AnimationEventTriggered = HandledAnimationEvent;
	}

    void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        // Events are handled only while one of these clips is playing; events from other clips are
        // ignored.
        if (clip.name == "Armin_Endan_S" || clip.name == "Armin_Endan_N" || clip.name == "Armin_Endan_E"
            || clip.name == "Damage" || clip.name == "Ellen_Endan_S" || clip.name == "Ellen_Endan_N" || clip.name == "Ellen_Endan_E")
        {
            tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);

            if (frame.eventInfo == "go_endan_n")
            {
                Player_A.Play("Armin_Endan_N");
            }

            if (frame.eventInfo == "loop")
            {
                loopcnt++;
                // The fourth loop event finds loopcnt at 4, so the clip loops three times and then
                // the end clip plays.
                if (loopcnt <= 3)
                {
                    Player_A.Play("Armin_Endan_N");
                }
                else
                {
                    loopcnt = 0;
                    Player_A.Play("Armin_Endan_E");
                }
            }

            if (frame.eventInfo == "endan_end")
            {
                Player_A.Play("Armin_A");
            }

            if (frame.eventInfo == "go_endan_n2")
            {
                Player_A.Play("Ellen_Endan_N");
            }

            if (frame.eventInfo == "loop2")
            {
                loopcnt++;
                if (loopcnt <= 3)
                {
                    Player_A.Play("Ellen_Endan_N");
                }
                else
                {
                    loopcnt = 0;
                    Player_A.Play("Ellen_Endan_E");
                }
            }

            if (frame.eventInfo == "endan_end2")
            {
                Player_A.Play("Ellen_A");
            }

            if (frame.eventInfo == "rakuba")
            {
                Damage_Tween();
            }


        }
    }

    void Damage_Tween()
    {
        // Moves to y 6 and z -10 at the current x over 0.6 seconds; false makes the position
        // absolute rather than an offset.
        Go.to(transform, 0.6f, new GoTweenConfig().position(new Vector3(transform.position.x, 6, -10), false));
    }
}

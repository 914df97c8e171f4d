/*
 * Handles pickups touching the player's trigger. Each bullet tag stores a colour index, plays the
 * bullet sound, enables the shoot button, hides that bullet and passes the index to the effect
 * object. A life pickup plays its own sound, enables the heart button and hides the life object.
 * The audio property needs an AudioSource on this object.
 */
using UnityEngine;

public class Player_Trigger : MonoBehaviour 
{
    public GameObject Manager;
    public GameObject Shoot_Btn;
    public GameObject Bullet;
    public GameObject Bullet_gold;
    public GameObject Bullet_green;
    public GameObject Bullet_red;
    public GameObject Life;
    public GameObject GussEfect;
    public GameObject Heart_Btn;

    /// <summary>
    /// Colour index of the last bullet picked up: 0 plain, 1 green, 2 red, 3 gold.
    /// </summary>
    public int color_;

    public AudioClip life;
    public AudioClip bullet;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "bullet")
        {
            color_ = 0;
            // The clip is swapped before Play because bullets and life pickups share one
            // AudioSource.
            audio.clip = bullet;
            audio.Play();
            Shoot_Btn.SendMessage("Shoot_Btn_Enabled_True");
            Bullet.SendMessage("Bullet_Enabled_False");
            GussEfect.SendMessage("ColorChange", color_);
        }

        if (other.tag == "bullet_green")
        {
            color_ = 1;
            audio.clip = bullet;
            audio.Play();
            Shoot_Btn.SendMessage("Shoot_Btn_Enabled_True");
            Bullet_green.SendMessage("Bullet_Enabled_False");
            GussEfect.SendMessage("ColorChange", color_);
        }

        if (other.tag == "bullet_red")
        {
            color_ = 2;
            audio.clip = bullet;
            audio.Play();
            Shoot_Btn.SendMessage("Shoot_Btn_Enabled_True");
            Bullet_red.SendMessage("Bullet_Enabled_False");
            GussEfect.SendMessage("ColorChange", color_);
        }

        if (other.tag == "bullet_gold")
        {
            color_ = 3;
            audio.clip = bullet;
            audio.Play();
            Shoot_Btn.SendMessage("Shoot_Btn_Enabled_True");
            Bullet_gold.SendMessage("Bullet_Enabled_False");
            GussEfect.SendMessage("ColorChange", color_);
        }

        if (other.tag == "life")
        {
            audio.clip = life;
            audio.Play();
            // This message string must match the receiver's method name exactly, including its
            // spelling.
            Heart_Btn.SendMessage("Herat_Btn_Enabled_True");
            Life.SendMessage("Life_Enabled_False");
        }

    }
}

/*
 * Scrolls a chain of background pieces toward +z. Whichever piece is the middle one moves itself
 * and places its two neighbours 18 units ahead and behind. When the piece ahead passes z 36, it is
 * moved behind the rear piece and the rear piece is told to become the middle. Speed messages set
 * the scroll speed, and after fever it drops back gradually.
 */
using UnityEngine;

public class BackMove : MonoBehaviour 
{
    public float speed;
    public float speed_up;
    public float currentSpeed;
    public float currenSpeed2;
    public bool middle;
    public bool fever_time_end;

    public GameObject foward;
    public GameObject back;

    public int cnt;

	// Use this for initialization
	void Start () 
    {
        speed = 15;
        speed_up = 5;
        // Scroll speed is half the base speed plus 10, so a base of 15 gives 17.5.
        currentSpeed = speed / 2 + 10;
        currentSpeed = speed / 2 + 10;
        
	}

	void Update () 
    {
        if (fever_time_end)
        {
            // Slows by one unit per frame until the normal speed is reached, then snaps to it and
            // clears the flag.
            if (currentSpeed > speed / 2 + 10 )
            {
                currentSpeed--;
            }
            else
            {
                currentSpeed = speed / 2 + 10;
                fever_time_end = false;
            }
        }

        if (middle)
        {
            transform.position = transform.position + Vector3.forward * currentSpeed * Time.deltaTime;
            foward.transform.position = transform.position + Vector3.forward * 18;
            back.transform.position = transform.position + Vector3.back * 18;
        }

        // Wraps the front piece behind the rear one, keeping the chain continuous.
        if (foward.transform.position.z > 36)
        {
            foward.transform.position = back.transform.position + Vector3.back * 18;
            middle = false;
            back.SendMessage("ChangeCenter");
        }
	}
    void ChangeCenter()
    {
        middle = true;
    }

    void Speed_Up()
    {
        // cnt values 0 to 3 pass, allowing four raises: base 15 reaches 35 and scroll speed 27.5.
        if (cnt <= 3)
        {
            cnt++;
            speed += speed_up;
            currentSpeed = speed / 2 + 10;
            currenSpeed2 = speed / 2 + 10;
        }
    }

    void Speed_Down()
    {
    }

    void Speed_Fever()
    {
        currentSpeed = 32.5f;
    }

    void Speed_Stop()
    {
        // cnt is left unchanged, so later speed-ups stay limited by earlier ones.
        speed = 15;
        speed_up = 5;
        currentSpeed = speed / 2 + 10;
    }

    void Speed_Fever_End()
    {
        fever_time_end = true;
        // currenSpeed2 is set only by Speed_Up; before that it is 0, and the next Update snaps
        // back to the normal speed.
        currentSpeed = currenSpeed2;
    }
}

/*
 * Scrolls a chain of ground pieces toward +z in the same way as the background: the middle piece
 * moves, keeps its neighbours 43 units ahead and behind, and hands over when the front piece
 * passes z 80. The piece named "Middle_Center" also carries the scene object named "Dead" along at
 * the same speed. It starts a friend cut-in once that object passes z 2 and destroys it past z 75.
 * Speed changes arrive as messages, and when a fever slows back to normal the manager is told.
 */
using UnityEngine;

public class GroundMove : MonoBehaviour 
{
    public GameObject Manager;
    public float speed;
    public float speed_up;
    public float currentSpeed;
    public float currenSpeed2;
    public bool middle;
    public bool fever_time_end;

    public GameObject foward;
    public GameObject back;

    public int cnt;

    public Vector3 Dead_Body;

    public bool Cutinflg;
    public GameObject FrendCutin;

	// Use this for initialization
	void Start () 
    {
        // Base speed 20 with steps of 5; unlike the background, ground speed equals the base speed
        // directly.
        speed = 20;
        speed_up = 5;
        currentSpeed = speed ;
        currenSpeed2 = speed ;
        
	}

	void Update () 
    {
        if (fever_time_end)
        {
            // Slows by one unit per frame after fever; from 50 back to a base of 20 that takes 30
            // frames.
            if (currentSpeed > speed)
            {
                currentSpeed--;
            }
            else
            {
                currentSpeed = speed;
                fever_time_end = false;
                // Only one piece reports the end, so the manager gets a single "Fiver_End" message
                // rather than one from each piece.
                if (name == "Middle_Center")
                {
                    Manager.SendMessage("Fiver_End");
                }
            }
        }

        // Find returns only an active object named "Dead", so this block is skipped while none
        // exists.
        if (name == "Middle_Center" && GameObject.Find("Dead") != null)
        {
            GameObject.Find("Dead").transform.position = GameObject.Find("Dead").transform.position + Vector3.forward * currentSpeed * Time.deltaTime;

            Dead_Body = GameObject.Find("Dead").transform.position;

            // Clearing the flag first makes the cut-in message go out once for each
            // FrendCutinStart.
            if (Cutinflg && Dead_Body.z > 2)
            {
                Cutinflg = false;
                FrendCutin.SendMessage("FrendCutinStart");
            }

            if (Dead_Body.z > 75)
            {
                Destroy(GameObject.Find("Dead"));
            }
        }

        if (middle)
        {
            transform.position = transform.position + Vector3.forward * currentSpeed * Time.deltaTime;
            foward.transform.position = transform.position + Vector3.forward * 43;
            back.transform.position = transform.position + Vector3.back * 43;
        }

        // Moves the passed front piece 43 units behind the rear one and hands the middle role to
        // the rear piece.
        if (foward.transform.position.z > 80)
        {
            foward.transform.position = back.transform.position + Vector3.back * 43;
            middle = false;
            back.SendMessage("ChangeCenter");
        }
	}
    void ChangeCenter()
    {
        middle = true;
    }

    void FrendCutinStart()
    {
        Cutinflg = true;
    }

    void Speed_Up()
    {
        // Allows three raises, from 20 to 35; further calls do nothing, and Speed_Stop does not
        // reset cnt.
        if (cnt < 3)
        {
            cnt++;
            speed += speed_up;
            currentSpeed = speed;
            currenSpeed2 = speed;
        }
    }

    void Speed_Down()
    {
    }

    void Speed_Stop()
    {
        speed = 20;
        speed_up = 5;
        currentSpeed = speed;
    }


    void Speed_Fever()
    {
        currentSpeed = 50;
    }

    void Speed_Fever_End()
    {
        fever_time_end = true;
        // Starts from the last speed set by Speed_Up, or from 0 if it never ran, and Update then
        // moves it to the base speed.
        currentSpeed = currenSpeed2;
    }
}

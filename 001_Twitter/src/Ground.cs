/*
 * Sets render queue 2002, so this draws before Green's queue of 2003.
 */
using UnityEngine;

public class Ground : MonoBehaviour 
{
    void Start()
    {
        renderer.material.renderQueue = 2002;
    }
}

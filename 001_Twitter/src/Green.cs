/*
 * Sets render queue 2003, so this draws after Ground's queue of 2002.
 */
using UnityEngine;

public class Green : MonoBehaviour 
{
    void Start()
    {
        renderer.material.renderQueue = 2003;
    }
}

/*
 * Each frame, copies another transform's position onto this object, and also copies its forward
 * direction when faceForward is set.
 */
using UnityEngine;

[System.Serializable()]
public class FollowTransform : MonoBehaviour {
    public Transform targetTransform;
    public bool faceForward = false;
    /// <summary>
    /// Cached in Start, so targetTransform must be assigned before the first Update.
    /// </summary>
    private Transform thisTransform;

    void Start(){
        thisTransform = transform;
    }
    void Update(){
        thisTransform.position = targetTransform.position ;
        if (faceForward){
            thisTransform.forward = targetTransform.forward ;
        }
    }
}

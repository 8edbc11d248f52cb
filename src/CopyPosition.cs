using UnityEngine;

public class CopyPosition : MonoBehaviour
{
    public Transform FollowThis;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Copies the followed transform each physics step, matching the rotator's fixed-step timing.
    /// </summary>
    void FixedUpdate()
    {
        transform.position = FollowThis.position;
        transform.rotation = FollowThis.rotation;
    }
}

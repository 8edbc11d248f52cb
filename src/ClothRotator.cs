using UnityEngine;

public class ClothRotator : MonoBehaviour
{
    public float Angle = 1f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Rotates Angle degrees per physics step, so speed follows the fixed timestep rather than
    /// frame rate.
    /// </summary>
    void FixedUpdate()
    {
        transform.Rotate(Vector3.forward, Angle);
    }
}

/*
 * Rotates the object each frame by rotationSpeed degrees per second, using the transform cached at
 * Start.
 */
using UnityEngine;

public class ConstantRotation : MonoBehaviour
{
    public Vector3 rotationSpeed;
	
    private Transform myTransform;
	
    void Start() 
    {
        myTransform = transform;
    }

    void Update() 
    {
        myTransform.Rotate(rotationSpeed * Time.deltaTime);
    }
}

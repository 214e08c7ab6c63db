/*
 * Moves the object each frame by speed units per second in its local space, using the transform
 * cached at Start.
 */
using UnityEngine;

public class ConstantTranslate : MonoBehaviour
{
    public Vector3 speed;
	
    private Transform myTransform;

    void Start() 
    {
        myTransform = transform;
    }

    void Update() 
    {
        myTransform.Translate(speed * Time.deltaTime);
    }
}

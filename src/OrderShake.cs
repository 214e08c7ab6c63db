/*
 * Holds the order still while its NormalizedLife is above startShakeAt. Below that it jitters the
 * order each frame, and the shake grows from minShakeAmount to maxShakeAmount as life nears zero.
 * With the defaults, a life of 0.2 gives random offsets of up to 20 on x and y.
 */
using UnityEngine;

public class OrderShake : MonoBehaviour {

	public Order order;
	public float startShakeAt = 0.4f;
	public float minShakeAmount = 10f;
	public float maxShakeAmount = 30f;
	
	private Transform myTransform;
	private Vector3 initialPosition;
	
	void Start () {
		myTransform = transform;
		initialPosition = myTransform.localPosition;
	}
	
	void Update () {
		if(order.NormalizedLife > startShakeAt) {
			myTransform.localPosition = initialPosition;
		} else {
			float localNormalizedValue = Mathf.InverseLerp(startShakeAt, 0, order.NormalizedLife);
			float currentShake = Mathf.Lerp(minShakeAmount, maxShakeAmount, localNormalizedValue);
			Vector3 currentPosition = myTransform.localPosition;
			currentPosition.x = initialPosition.x + Random.Range(0f, currentShake);
			currentPosition.y = initialPosition.y + Random.Range(0f, currentShake);
			myTransform.localPosition = currentPosition;
		}
	}
}

/*
 * Publishes itself as the static current instance and takes its parent's Order. After another
 * yield it broadcasts ChangeImage to its children.
 */
using UnityEngine;
using System.Collections;

public class OrderTimeAttack : MonoBehaviour {
	
	public Order order;
	public static OrderTimeAttack current;
	
	IEnumerator Start () {
		yield return 0;
		
		current = this;
		order = transform.parent.GetComponent(typeof(Order)) as Order;
		
		yield return 1;
		BroadcastMessage("ChangeImage", SendMessageOptions.DontRequireReceiver);
	}
}

/*
 * Once the first frame ends, hides this object and its spawner if maximoSybeFen is zero or less.
 */
using UnityEngine;
using System.Collections;

public class SybeFenHide : MonoBehaviour {

	public OrderManager om;
	public GameObject spawner;

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForEndOfFrame();
		if(om.maximoSybeFen <= 0)
		{
			spawner.SetActive(false);
			gameObject.SetActive(false);
		}	
	}
}

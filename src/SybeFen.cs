using UnityEngine;

/// <summary>
/// No behaviour of its own; Start and Update do nothing.
/// </summary>
public class SybeFen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

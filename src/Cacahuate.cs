using UnityEngine;

/// <summary>
/// Holds no logic; both Unity callbacks are left empty.
/// </summary>
public class Cacahuate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

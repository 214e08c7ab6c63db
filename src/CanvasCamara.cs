using UnityEngine;

/// <summary>
/// Holds no behaviour; recTrans is never assigned.
/// </summary>
public class CanvasCamara : MonoBehaviour {

	private RectTransform recTrans;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}

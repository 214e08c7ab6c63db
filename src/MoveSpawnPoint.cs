using UnityEngine;

public class MoveSpawnPoint : MonoBehaviour {

	public Vector3 newPosition;
	public bool Trasladar;
	// Use this for initialization
	void Awake () {
		if(Trasladar){
		    // Only x scales, from a 720-wide layout: x=360 becomes 720 at 1440 pixels.
		    newPosition = new Vector3((gameObject.transform.position.x*Screen.width)/720,
								      gameObject.transform.position.y,
								      gameObject.transform.position.z);
		    gameObject.transform.position = newPosition;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

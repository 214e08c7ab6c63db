using UnityEngine;





public class LevelSelectFlecha : MonoBehaviour {

	
	public Transform objetivo;
	public float vel;
	
	// Use this for initialization
	void Start () {
		
		// Moves back and forth between its start and objetivo, taking vel seconds each way, with
		// no end.
		iTween.MoveTo(gameObject,iTween.Hash("name","flachemov","position",objetivo,"time",vel,"easetype",iTween.EaseType.easeInOutSine,"looptype",iTween.LoopType.pingPong));
	
	}
	
	// Update is called once per frame
	void Update () {		
		
	}
}

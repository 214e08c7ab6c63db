using UnityEngine;

/// <summary>
/// Enables specified script if it's supposed to be ENABLED at the current game state.
/// Unluckily, enable doesn't disable scripts when you are not in such state.
/// This does it work.
/// </summary>
public class EnableScriptAtState : MonoBehaviour {
	
	public Behaviour script;
	
	public GameState state;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Writes enabled only on a mismatch, so OnEnable and OnDisable fire once per state change,
		// not every frame.
		if(state != GameManager.current.state) {
			if(script.enabled) {
				script.enabled = false;
			}
		}
		else if(state == GameManager.current.state && !script.enabled) {
			script.enabled = true;
		}
	}
}

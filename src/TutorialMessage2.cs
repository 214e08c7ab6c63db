/*
 * On start, tweens its object to world y YFinal over 1.5 seconds with a bouncing ease.
 */
using UnityEngine;

public class TutorialMessage2 : MonoBehaviour {
	
	public float YFinal; 
	
	// Use this for initialization
	void Start () {
		Appear();
	}
	
	public void Appear()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("y", YFinal, "islocal", false, "time", 1.5f, "easetype", iTween.EaseType.easeInOutBounce ));
	}

	
	void DestroyMe()
	{
		Destroy(this.gameObject);
	}
}

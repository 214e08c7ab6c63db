using UnityEngine;

/// <summary>
/// On the result sign (ScoreCareerGUI) of a career win or game-over scene: shows the run that just
/// ended.
/// </summary>
public class ResultadoCarrera : MonoBehaviour {

	public bool gano;

	void Start () {
		ScoreCareerGUI sign = GetComponent(typeof(ScoreCareerGUI)) as ScoreCareerGUI;
		if(gano)
			sign.ActiveSignWin();
		else
			sign.ActiveSignGameOver();
	}
}

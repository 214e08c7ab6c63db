using UnityEngine;

/// <summary>
/// A level button of a level select (child of SelectedLevels) or a season button of the season
/// select (child of SelectedMode), named by its number. A touch passes the number to PressLevel
/// while that level is unlocked (up to SelectedLevels.blockedlevels; Time Attack has no locks) or
/// that season is (Clasico 0 always, then one more each time UnlokedCarrerTypeMode goes up).
/// </summary>
public class BotonNivel : MonoBehaviour {

	void OnTouchDown () {
		int number = int.Parse(name);
		SelectedLevels levels = transform.parent.GetComponent<SelectedLevels>();
		if(levels != null) {
			if(number <= SelectedLevels.blockedlevels || levels.modeGame == GameMode.TimeAttack)
				levels.PressLevel(number);
		}
		else if(number <= GameSettings.GetUnlokedCarrerTypeMode()) {
			transform.parent.GetComponent<SelectedMode>().PressLevel(number);
		}
	}

	// Sent by PressLevel to the button chosen before; the button keeps no mark of its own.
	void DeactiveSign () {
	}
}

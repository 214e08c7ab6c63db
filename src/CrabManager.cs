using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends the crabs of the scene, one every minTimeRespawn to maxTimeRespawn seconds while playing,
/// from a respawn point to a free CrabPoint of a visible spawn area. ConfiguracionEscenario sets the
/// tuning from the level line; doubleTapCrabProbability is a percentage.
/// </summary>
public class CrabManager : MonoBehaviour {

	public float doubleTapCrabProbability;
	public float minTimeRespawn = 5f;
	public float maxTimeRespawn = 10f;
	public float timeToWaitBeforeJump = 1f;
	public float jumpTime = 2f;
	/// <summary>
	/// Counted up by each IngredientVisibility once it has hidden or shown its spawn area.
	/// </summary>
	public int invisibilityDone;

	public Transform[] respawnPoints;
	public GameObject damageFeedback;
	public GameObject loseShellFeedback;
	public AudioClip[] deadSounds;
	public AudioClip[] damageSounds;

	private List<CrabPoint> targeted = new List<CrabPoint>();
	private float nextCrab;

	void Start () {
		nextCrab = Random.Range(minTimeRespawn, maxTimeRespawn);
	}

	void Update () {
		if(GameManager.current.state != GameState.Playing)
			return;
		nextCrab -= Time.deltaTime;
		if(nextCrab > 0)
			return;
		nextCrab = Random.Range(minTimeRespawn, maxTimeRespawn);

		// Inactive spawn areas (hidden ingredients) are not found, nor their points.
		List<CrabPoint> free = new List<CrabPoint>();
		foreach(CrabPoint point in FindObjectsOfType(typeof(CrabPoint))) {
			if(!point.isOccupied && !targeted.Contains(point)) {
				free.Add(point);
			}
		}
		if(free.Count == 0)
			return;
		CrabPoint target = free[Random.Range(0, free.Count)];
		Vector3 respawn = respawnPoints[Random.Range(0, respawnPoints.Length)].position;
		bool doubleTap = Random.Range(0f, 100f) < doubleTapCrabProbability;

		foreach(Crab crab in FindObjectsOfType(typeof(Crab))) {
			if(crab.ReStart(respawn, target, doubleTap, timeToWaitBeforeJump, jumpTime)) {
				targeted.Add(target);
				return;
			}
		}
	}

	/// <summary>
	/// A dead crab comes back to the pool and its point can be aimed at again.
	/// </summary>
	public bool ReleaseCrab (Crab crab, CrabPoint point) {
		targeted.Remove(point);
		return true;
	}

	public void ShowDamageFeedback (Vector3 position) {
		if(damageFeedback) {
			Instantiate(damageFeedback, position, Quaternion.identity);
		}
	}

	public void ShowLoseShellFeedback (Vector3 position) {
		if(loseShellFeedback) {
			Instantiate(loseShellFeedback, position, Quaternion.identity);
		}
	}

	/// <summary>
	/// true: a crab died; false: a tap hit a blocked spawn area.
	/// </summary>
	public void PlayRandomSound (bool dead) {
		AudioClip[] sounds = dead ? deadSounds : damageSounds;
		if(sounds.Length > 0 && GameSettings.IsSoundFX) {
			AudioSource.PlayClipAtPoint(sounds[Random.Range(0, sounds.Length)], Camera.main.transform.position);
		}
	}
}

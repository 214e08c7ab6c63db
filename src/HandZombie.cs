using UnityEngine;

/// <summary>
/// A zombie hand that HandZombieManager spawns on a screen edge. It reports each step through
/// OnValidateHand; the manager answers by giving it a taco area (Appear) or sending it back
/// (FinalAnimation). It reaches the taco in timeHand seconds, waits delay seconds and takes it,
/// unless a touch (TouchZombie, OnTouch) sends it away first.
/// </summary>
public class HandZombie : MonoBehaviour {

	public StateHand stateHandMe;
	public TacoFull TF;
	public float timeHand;
	public float delay;

	public event HandZombieManager.HandZombieManagerDelegate OnValidateHand;

	private Vector3 from;
	private Vector3 to;
	private float elapsed;

	void Start () {
		from = to = transform.position;
		stateHandMe = StateHand.Empty;
		Report();
	}

	public void Appear () {
		from = transform.position;
		to = new Vector3(TF.tacoMaker.transform.position.x, TF.tacoMaker.transform.position.y, from.z);
		elapsed = 0;
	}

	public void FinalAnimation () {
		to = from;
		from = transform.position;
		elapsed = 0;
	}

	void OnTouch () {
		if(stateHandMe == StateHand.Empty) {
			stateHandMe = StateHand.EmptyTouch;
			Report();
		}
		else if(stateHandMe == StateHand.Assigned) {
			stateHandMe = StateHand.TouchHand;
			Report();
		}
	}

	void Update () {
		if(GameManager.current.state != GameState.Playing || stateHandMe == StateHand.Empty)
			return;
		elapsed += Time.deltaTime;
		transform.position = Vector3.Lerp(from, to, elapsed / timeHand);
		if(elapsed < timeHand)
			return;

		if(stateHandMe == StateHand.Assigned) {
			if(elapsed >= timeHand + delay) {
				stateHandMe = StateHand.TakeTaco;
				Report();
			}
		}
		else if(stateHandMe == StateHand.ReturnEmpty || stateHandMe == StateHand.ReturnFull || stateHandMe == StateHand.ReturnTouchEmpty) {
			stateHandMe = StateHand.Dead;
			Destroy(gameObject);
		}
	}

	void Report () {
		if(OnValidateHand != null) {
			OnValidateHand(gameObject, null);
		}
	}
}

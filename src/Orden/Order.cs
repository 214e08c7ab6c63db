using UnityEngine;

/// <summary>
/// An order on screen (kept apart from Order.cs, which holds its lines and views). Its life runs
/// down while playing; a touch opens it in the OrderViewer; a taco dropped on it is checked against
/// its lines. It tells its manager when it is served or lost.
/// </summary>
public class Order : MonoBehaviour {

	public OrderTaco[] tacos;
	public Color color;
	/// <summary>
	/// Seconds left; -1 never runs out.
	/// </summary>
	public float life;
	public int index;
	public bool isWetNote;
	public OrderManager manager;

	public event OrderManager.OrderDelegate OrderTouched;
	public event OrderManager.OrderDelegate TacoAcceptedEvt;
	public event OrderManager.OrderDelegate TacoRejectedEvt;

	private float initialLife;

	public float NormalizedLife {
		get { return life < 0 ? 1 : life / initialLife; }
	}

	/// <summary>
	/// Tacos (and sodas) still to serve.
	/// </summary>
	public int CurrentTotalTacos {
		get {
			int total = 0;
			foreach(OrderTaco taco in tacos) {
				total += taco.quantity;
			}
			return total;
		}
	}

	void Start () {
		// The manager sets life after Instantiate, before this runs.
		initialLife = life;
	}

	void Update () {
		if(life < 0 || GameManager.current.state != GameState.Playing)
			return;
		life -= Time.deltaTime;
		if(life <= 0) {
			manager.OrderFail(index);
			Destroy(gameObject);
		}
	}

	void OnTouchDown () {
		if(OrderTouched != null) {
			OrderTouched();
		}
		(FindObjectOfType(typeof(OrderViewer)) as OrderViewer).EnabledOrderViewer(this);
	}

	/// <summary>
	/// Sent by the DropArea on this object. A taco fills the first line it matches; a soda (a SybeFen
	/// ingredient) fills a soda line. Whatever lands here is used up; other ingredients are ignored.
	/// </summary>
	void OnDrop (Drag drag) {
		Taco taco = drag.GetComponent<Taco>();
		Ingredient soda = drag.GetComponent<Ingredient>();
		Destroy(drag.gameObject);
		if(taco != null) {
			taco.myMaker.CleanDestroy();
		}
		else if(soda == null || soda.type != IngredientType.SybeFen) {
			return;
		}

		foreach(OrderTaco line in tacos) {
			if(line.quantity > 0 && (taco != null ? line.CheckTaco(taco) : line.CheckSybeFen())) {
				line.quantity--;
				manager.UpdateCombo(true);
				GameManager.current.IncrementScore(GameManager.current.goodTacoScore);
				if(TacoAcceptedEvt != null) {
					TacoAcceptedEvt();
				}
				if(CurrentTotalTacos == 0) {
					manager.OrderSucceed(index);
					Destroy(gameObject);
				}
				return;
			}
		}

		manager.UpdateCombo(false);
		GameManager.current.IncrementScore(GameManager.current.badTacoPenalty);
		if(TacoRejectedEvt != null) {
			TacoRejectedEvt();
		}
	}
}

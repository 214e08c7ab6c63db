/*
 * Spawns zombie hands at random points on the edges of a rectangle and pairs each hand with one of
 * four taco makers. Start links the four makers into list and subscribes ValidateHand to their
 * events. While the game is playing, Update fires OnInstantiate after a random interval; it also
 * pauses, resumes or stops the hands' iTween motion as the game state changes. Hands and makers
 * both report back through ValidateHand. It reads the hand's state to assign the hand to the
 * nearest full, free taco, send it back, or let it take the taco with a score penalty, and keeps
 * list in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandZombieManager : MonoBehaviour {	
	
	public delegate void HandZombieManagerDelegate(GameObject hand, TacoMaker tacoMaker);
	public delegate void InstantiateZombieManagerDelegate();

	public static HandZombieManager current;
	public List<TacoFull> list = new List<TacoFull>();

	public int percentAppearHand2;
	public float timeMin;
	public float timeMax;

	public float waitTimeHand;
	public float velocityTimeHand;
	
	public GameObject hand1;
	public GameObject hand2;
	
	/// <summary>
	/// nextTimeWaitHand and initialTime form the spawn timer; an initialTime of -1 also marks that
	/// the tweens were stopped after the game ended.
	/// </summary>
	private float nextTimeWaitHand = 0;
	private float initialTime = 0;
	
	public Vector3 positionCornerLeftUp;
	public Vector3 positionCornerRightDown;
	
	public float areaError;
	int contador = 0;
	bool isPause = false;
		
	public event InstantiateZombieManagerDelegate OnInstantiate;
	
	void Start () {
		current = this;
		// Requires objects named Area 0 to Area 3 under Area Tacos, each with a TacoMaker.
		for(int i = 0; i < 4; i++)
		{
			string path = "Area Tacos/Area "+i;
			var tacoMaker = GameObject.Find(path).GetComponent<TacoMaker>();
			
			tacoMaker.OnValidateHand += ValidateHand;
			
			list.Add(new TacoFull(tacoMaker, null, false));
		}
		
		nextTimeWaitHand = initialTime = contador = 0;
		
		OnInstantiate += Instantiate;
		
		isPause = false;
	}
	
	void Update() {
		
		if(GameManager.current.state != GameState.Playing) {
			if (GameManager.current.state == GameState.GameOver || GameManager.current.state == GameState.Win) {
				// Repeats on later frames until initialTime becomes -1, which only happens once at
				// least one Hand-tagged object has been stopped.
				if(initialTime > -1)
				{
					var handsZombies = GameObject.FindGameObjectsWithTag("Hand");
					foreach(var item in handsZombies)
					{
						iTween.Stop(item);
						initialTime = -1;
					}
				}
			}
			// isPause makes the pause, and the later resume, each run once per pause.
			if (GameManager.current.state == GameState.Paused && isPause == false) {
				isPause = true;
				var handsZombies = GameObject.FindGameObjectsWithTag("Hand");
				foreach(var item in handsZombies)
				{
					iTween.Pause(item);
				}
			}
			return;
		}
		
		if (isPause == true) {
			isPause = false;
			var handsZombies = GameObject.FindGameObjectsWithTag("Hand");
			foreach(var item in handsZombies)
			{
				iTween.Resume(item);
			}
		}
		
		// Example: with timeMin 2 and timeMax 5, each new hand comes 2 to 5 seconds after the
		// previous one.
		if(Time.time - initialTime > nextTimeWaitHand)
		{
			initialTime = Time.time;
			nextTimeWaitHand = Random.Range(timeMin, timeMax);
			OnInstantiate();
		}
		
	}
	
	public void Instantiate() {
		
		if (GameManager.current.state == GameState.GameOver || GameManager.current.state == GameState.Win) {
			return;
		}
		
		// Random.Range(0, 100) gives 0 to 99, so a percentAppearHand2 of 30 picks hand2 for 0 to
		// 30, a 31% chance.
		var isHand1 = (Random.Range(0, 100) > percentAppearHand2) ? true : false;
		int vertical = Random.Range(0,2);
		
		// A vertical value of 1 puts the hand on the top edge at a random x inset by areaError;
		// otherwise the hand goes on the left or right edge at a random y inset by areaError.
		var posCorner = new Vector3((vertical == 1) ? 
		                            Random.Range(positionCornerLeftUp.x + areaError, positionCornerRightDown.x - areaError) : 
		                            (Random.Range(0,2) == 1) ? positionCornerLeftUp.x : positionCornerRightDown.x,
		                            (vertical == 1) ? 
		                            positionCornerLeftUp.y : 
		                            Random.Range(positionCornerRightDown.y + areaError, positionCornerLeftUp.y - areaError),
		                            positionCornerLeftUp.z);
		
		var hand = Instantiate((isHand1) ? hand1 : hand2, posCorner, Quaternion.identity) as GameObject;
		var handZombie = hand.GetComponent<HandZombie>();
		handZombie.name = "hand" + contador++;
		
		int rotation;
		
		// Rotation about z follows the edge: 270 on the left, 90 on the right and 180 on the top.
		if (vertical != 1) {
			if (posCorner.x == positionCornerLeftUp.x) {
				rotation = 270;
			} else {
				rotation = 90;
			}
		} else {
			if (posCorner.y == positionCornerLeftUp.y) {
				rotation = 180;
			} else {
				rotation = 0;
			}
		}
		hand.transform.Rotate(Vector3.forward * rotation);
		
		handZombie.timeHand = velocityTimeHand;
		handZombie.delay = waitTimeHand;
		
		// From here the hand reports through ValidateHand; the final states remove this
		// subscription.
		handZombie.OnValidateHand += ValidateHand;
		
	}
	
	public void RotateHand(TacoFull TF, GameObject hand) {
		var pos = new Vector3(TF.tacoMaker.transform.position.x, TF.tacoMaker.transform.position.y, positionCornerLeftUp.z);
		var me = hand.transform.position;
		var dir = pos - me;
		// Turns the hand so that its local up axis points at the taco maker, flattened to the
		// spawn plane's z.
		me = Quaternion.FromToRotation(Vector3.up, dir).eulerAngles;
		hand.transform.eulerAngles = me;
	}
	
	public void ValidateHand(GameObject hand, TacoMaker tacoMaker) {
		if (GameManager.current.state == GameState.GameOver || GameManager.current.state == GameState.Win) {
			return;
		}
		if(hand != null) {
			var handZombie = hand.GetComponent<HandZombie>();
			if(handZombie.stateHandMe == StateHand.ReturnEmpty || handZombie.stateHandMe == StateHand.Dead || handZombie.stateHandMe == StateHand.ReturnTouchEmpty) {
				return;
			}
			var TF = new TacoFull(null, null, false);
			switch(handZombie.stateHandMe)
			{
			case StateHand.Empty:
				// TacoFull is a class, so writes through TF change the entry held in list.
				TF = CheckList(hand.transform.position);
				if(TF.tacoMaker != null)
				{					
					RotateHand(TF, hand);
					
					handZombie.TF = TF;
					TF.hand = hand;
					TF.isAssignedHand = true;
					handZombie.stateHandMe = StateHand.Assigned;
					handZombie.Appear();
				}
				else
				{						
					handZombie.stateHandMe = StateHand.ReturnEmpty;
					handZombie.FinalAnimation();
				}
				break;
			case StateHand.EmptyTouch:
				handZombie.stateHandMe = StateHand.ReturnTouchEmpty;
				handZombie.FinalAnimation();
				handZombie.OnValidateHand -= ValidateHand;
				break;
			case StateHand.TouchHand:					
				TF = CheckList(hand);
				if(TF.tacoMaker == null)
				{
					return;
				}					
				handZombie.stateHandMe = StateHand.ReturnTouchEmpty;
				handZombie.FinalAnimation();
				TF.ResetTacoFull();
				handZombie.OnValidateHand -= ValidateHand;
				break;
			case StateHand.TakeTaco:						
				TF = CheckList(hand);
				if(TF.tacoMaker == null)
				{
					return;
				}
				// Taking a taco adds badTacoPenalty to the score, destroys that maker's taco and
				// frees the slot.
				GameManager.current.IncrementScore(GameManager.current.badTacoPenalty);
				handZombie.stateHandMe = StateHand.ReturnFull;
				handZombie.FinalAnimation();
				SearchTaco(TF.tacoMaker);
				TF.ResetTacoFull();
				handZombie.OnValidateHand -= ValidateHand;
				break;
			}
		} else {
			// A report from a taco maker sends any active hand assigned to it back empty and frees
			// the slot.
			if(tacoMaker) {
				var TF = CheckList(tacoMaker);
				if(TF.hand == null)
				{
					return;
				}
				var handZombie = TF.hand.GetComponent<HandZombie>();
				if(handZombie.stateHandMe == StateHand.ReturnEmpty || handZombie.stateHandMe == StateHand.Dead || handZombie.stateHandMe == StateHand.ReturnTouchEmpty) {
					return;
				}
				
				handZombie.stateHandMe = StateHand.ReturnEmpty;
				handZombie.FinalAnimation();
				TF.ResetTacoFull();
			}
		}
	}
	
	TacoFull CheckList(Vector3 positionRandom) {
		TacoFull TF = new TacoFull(null, null, false);
		float min = 0;
		foreach(var item in list) {
			// Candidates must be unassigned, have a full tortilla and be unlocked. The nearest one
			// wins, and a null tacoMaker in the result means none qualified.
			if(item.isAssignedHand == false && item.tacoMaker.isFullTortilla && item.tacoMaker.locked == false) {
				var d = Vector3.Distance(item.tacoMaker.transform.position, positionRandom);
				if(min == 0 || d < min)
				{
					TF = item;
					min = d;
				}
			}
		}
		return TF;
	}
	
	TacoFull CheckList(TacoMaker tacoMaker) {
		TacoFull TF = new TacoFull(null, null, false);
		
		foreach(var item in list) {
			if(item.tacoMaker == tacoMaker) {
				TF = item;
				break;
			}
		}
		return TF;
	}
	
	TacoFull CheckList(GameObject hand) {
		TacoFull TF = new TacoFull(null, null, false);
		
		foreach(var item in list) {
			if(item.hand == hand) {
				TF = item;
				break;
			}
		}
		return TF;
	}
	
	void SearchTaco(TacoMaker tacoMaker) {
		var tacos = GameObject.FindGameObjectsWithTag("Taco");
		
		foreach(var taco in tacos) {
			var tacoComponent = taco.GetComponent<Taco>();
			
			// Only the first taco made by this maker is removed.
			if(tacoComponent.myMaker == tacoMaker) {
				tacoMaker.CleanDestroy();
				GameObject.Destroy(taco);
				return;
			}
		}
	}

}

public class TacoFull {
	
	public TacoMaker tacoMaker;
	public GameObject hand;
	public bool isAssignedHand;
	
	public TacoFull(TacoMaker tacoMaker, GameObject hand, bool isAssignedHand) {
		this.tacoMaker = tacoMaker;
		this.hand = hand;
		this.isAssignedHand = isAssignedHand;
	}
	
	/// <summary>
	/// tacoMaker is kept, so the slot stays bound to its maker.
	/// </summary>
	public void ResetTacoFull() {
		hand = null;
		isAssignedHand = false;
	}
}

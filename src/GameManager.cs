using System;
using UnityEngine;

/// <summary>
/// One per gameplay scene: the mode and state of the run and its score. When the run ends it stores
/// the results through GameSettings and names the result scene that GameSettings.NextScene loads.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager current;

	public GameMode mode;
	public OrderManager OrderManager;
	public bool debug;

	public int score;
	public int goodTacoScore = 10;
	public int badTacoPenalty = -5;
	public float maxTimeForCombo = 3f;

	public event Action<GameState> GameStateChanged;

	private GameState gameState;
	public GameState state {
		get { return gameState; }
		set {
			if(gameState == value)
				return;
			gameState = value;
			if(value == GameState.Win || value == GameState.GameOver)
				EndRun(value == GameState.Win);
			if(GameStateChanged != null)
				GameStateChanged(value);
		}
	}

	void Awake () {
		current = this;
	}

	public void IncrementScore (int points) {
		score += points;
	}

	/// <summary>
	/// A loss only keeps the orders of the run (the Aux value the game-over sign shows). A win stores
	/// orders, score, medal and time and unlocks the next level. Medals follow the three order targets
	/// shown in the level select: all orders gold (1), the midpoint silver (2), the rest bronze (3).
	/// </summary>
	void EndRun (bool win) {
		int orders = OrderManager.ordersFine;
		int midWay = (OrderManager.ordersToCreate - OrderManager.ordersToWin) / 2 + OrderManager.ordersToWin;
		int medal = orders >= OrderManager.ordersToCreate ? 1 : (orders >= midWay ? 2 : 3);

		if(win && Clock.current)
			Clock.current.SaveTime();

		switch(mode) {
			case GameMode.CareerClasico:
				if(win) {
					GameSettings.OrderCareer = orders;
					GameSettings.ScoreCareer = score;
					GameSettings.MedalCareer = medal;
					GameSettings.SetUnlokedCarrerLevel();
				}
				else GameSettings.OrderCareerAux = orders;
				break;
			case GameMode.CareerSeptiembre:
				if(win) {
					GameSettings.OrderCareerSeptiembre = orders;
					GameSettings.ScoreCareerSeptiembre = score;
					GameSettings.MedalCareerSeptiembre = medal;
					GameSettings.SetUnlokedCarrerSeptiembreLevel();
				}
				else GameSettings.OrderCareerSeptiembreAux = orders;
				break;
			case GameMode.CareerZombie:
				if(win) {
					GameSettings.OrderCareerZombie = orders;
					GameSettings.ScoreCareerZombie = score;
					GameSettings.MedalCareerZombie = medal;
					GameSettings.SetUnlokedCarrerZombieLevel();
				}
				else GameSettings.OrderCareerZombieAux = orders;
				break;
			case GameMode.CareerSummer:
				if(win) {
					GameSettings.OrderCareerSummer = orders;
					GameSettings.ScoreCareerSummer = score;
					GameSettings.MedalCareerSummer = medal;
					GameSettings.SetUnlokedCarrerSummerLevel();
				}
				else GameSettings.OrderCareerSummerAux = orders;
				break;
		}
		// Result scenes are named after the gameplay scene, as the quit button names the level select.
		GameSettings.LoadedLevel = (win ? "Win" : "GameOver") + Application.loadedLevelName;
	}
}

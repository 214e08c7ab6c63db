/// <summary>
/// Steps of a run: Loading until the first tap, Tutorial or Start, then Playing and Paused, and it
/// ends in GameOver or Win.
/// </summary>
public enum GameState {
	Loading,
	Tutorial,
	Start,
	Playing,
	Paused,
	GameOver,
	Win
}

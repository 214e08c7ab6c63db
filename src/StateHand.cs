/// <summary>
/// Steps of a zombie hand: Empty until the manager gives it a taco area, Assigned on its way, then it
/// takes the taco or is touched away, goes back and is Dead.
/// </summary>
public enum StateHand {
	Empty,
	Assigned,
	TakeTaco,
	TouchHand,
	EmptyTouch,
	ReturnEmpty,
	ReturnFull,
	ReturnTouchEmpty,
	Dead
}

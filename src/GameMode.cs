/// <summary>
/// The kind of run a gameplay scene plays, set on its GameManager.
/// </summary>
public enum GameMode {
	CareerClasico,
	CareerSeptiembre,
	CareerZombie,
	CareerSummer,
	TimeAttack,
	Arcade,
	Tutorial
}

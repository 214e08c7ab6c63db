/// <summary>
/// Values as the callers fix them: Tortilla 0 (also "none"), meats 1 to 4, onion 5, ChileVerde 6,
/// ChileRojo 7, the soda 8.
/// </summary>
public enum IngredientType {
	Tortilla,
	Bistec,
	Chorizo,
	Lengua,
	Pastor,
	Verdura,
	ChileVerde,
	ChileRojo,
	SybeFen
}

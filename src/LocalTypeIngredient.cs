/// <summary>
/// Which part of an order sheet row an OrderChangeImage draws.
/// </summary>
public enum LocalTypeIngredient {
	numTacos,
	carne,
	chiles,
	cebolla
}

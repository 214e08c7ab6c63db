/// <summary>
/// Orden de la lista de taquerias.
/// </summary>
public enum Filtro {
	Best,
	Near,
	Latest,
	Comments
}

/// <summary>
/// Estado de una peticion al servidor en curso.
/// </summary>
public enum EstadoTransaccion {
	Disponible,
	Ejecucion,
	Terminado
}

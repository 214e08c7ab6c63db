/// <summary>
/// Resultado de una peticion al servidor; Null (el valor por omision) es sin respuesta.
/// </summary>
public enum ResultadoTransaccion {
	Null,
	Exitoso,
	Fallido
}

/// <summary>
/// Tipo de local; el servidor guarda y envia el numero.
/// </summary>
public enum Local {
	Nada = 0,
	Restaurante = 1,
	Carro = 2,
	Todos = 3
}

using System.Text.RegularExpressions;

/// <summary>
/// Formatos de los datos de una cuenta.
/// </summary>
public static class ValidarCadena {

	// Un nombre de usuario: de 3 a 20 letras, numeros o guiones bajos
	public static bool Usuario(string usuario) {
		return Regex.IsMatch(usuario, @"^\w{3,20}$");
	}

	// Un correo: nombre@dominio.ext, sin espacios
	public static bool Correo(string correo) {
		return Regex.IsMatch(correo, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
	}
}

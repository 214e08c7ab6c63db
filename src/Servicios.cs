using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Llamadas al servidor que se usan al momento: cada una espera su respuesta (WWW, como Servidor,
/// al mismo urlServer). Tambien el usuario guardado en el dispositivo, la conexion y el GPS.
/// </summary>
public static class Servicios {

	private const string claveUsername = "Username";
	private const string clavePassword = "Password";

	//Respuestas
	public static string Encoding(WWW w) {
		return w.text;
	}

	static WWWForm Formulario() {
		WWWForm form = new WWWForm();
		form.AddField(Servidor.nombreClave, Servidor.clave);
		return form;
	}

	// Espera la respuesta; null si hubo error
	static WWW Esperar(WWW w) {
		while(!w.isDone) {
			System.Threading.Thread.Sleep(5);
		}
		return w;
	}

	static string Consultar(string url, WWWForm form) {
		WWW w = Esperar(new WWW(Servidor.urlServer + url, form));
		if(string.IsNullOrEmpty(w.error)) {
			return Encoding(w);
		}
		return null;
	}

	static Texture2D Imagen(string url) {
		WWW w = Esperar(new WWW(Servidor.urlServer + url));
		if(string.IsNullOrEmpty(w.error)) {
			return w.texture;
		}
		return null;
	}

	static int Numero(string texto) {
		int n = 0;
		int.TryParse(texto, out n);
		return n;
	}

	static void AgregarFoto(WWWForm form) {
		if(Foto.bytes != null) {
			form.AddField("Foto", Foto.GetString());
		}
	}

	#region Dispositivo
	public static bool Conexion() {
		return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
			|| Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
	}

	// Sin lectura (0,0) no hay GPS
	public static bool GPS() {
		return Input.location.lastData.latitude != 0 || Input.location.lastData.longitude != 0;
	}

	/// <summary>
	/// Metros del dispositivo a la taqueria, calculados como DatosTacoApp lo hace; sin GPS queda la
	/// distancia que mando el servidor.
	/// </summary>
	public static int ActualizarDistanciaTaquerias(Taqueria t) {
		DatosTacoApp.ActualizarDistanciaTaquerias(new List<Taqueria> { t });
		return t.distancia;
	}
	#endregion

	#region Usuario
	public static void GuardarUsuarioLocal(Usuario u) {
		PlayerPrefs.SetString(claveUsername, u.nombre);
		PlayerPrefs.SetString(clavePassword, u.password);
	}

	public static Usuario CargarUsuarioLocal() {
		if(string.IsNullOrEmpty(PlayerPrefs.GetString(claveUsername))) {
			return null;
		}
		Usuario u = new Usuario();
		u.nombre = PlayerPrefs.GetString(claveUsername);
		u.password = PlayerPrefs.GetString(clavePassword);
		return u;
	}

	public static void Logout() {
		PlayerPrefs.SetString(claveUsername, string.Empty);
		PlayerPrefs.SetString(clavePassword, string.Empty);
	}

	/// <summary>
	/// Inicia sesion: el usuario completo (como Servidor.Usuario) o null si no existe.
	/// </summary>
	public static Usuario GetUsuario(string nombre, string password) {
		WWWForm form = Formulario();
		form.AddField("Username", nombre);
		form.AddField("Password", password);
		string texto = Consultar("ObtenerUsuario.php", form);
		if(texto == null || texto == "0") {
			return null;
		}
		Usuario u = new Usuario();
		try {
			string[] datos = texto.Split('|');
			u.idUsuario = int.Parse(datos[0]);
			u.avatar = int.Parse(datos[1]);
			u.nivel = int.Parse(datos[2]);
			u.reputacion = int.Parse(datos[3]);
		}
		catch(Exception e) {
			Debug.Log("Error: " + e);
			return null;
		}

		u.imagen = Imagen("Imagenes/Cuenta/Cuenta_" + u.idUsuario + ".jpg");
		u.estadoTextura = true;

		form = Formulario();
		form.AddField("idUsuario", u.idUsuario);
		form.AddField("Key", "USERNAME_KEY_PLACEHOLDER");
		u.nombre = Consultar("ObtenerUsername.php", form);
		u.estadoUsername = true;

		form = Formulario();
		form.AddField("Username", u.nombre);
		form.AddField("idUsuario", u.idUsuario);
		form.AddField("Password", password);
		form.AddField("Key", "PASSWORD_KEY_PLACEHOLDER");
		u.password = Consultar("ObtenerPassword.php", form);
		u.estadoPassword = true;

		form = Formulario();
		form.AddField("Username", u.nombre);
		form.AddField("Password", u.password);
		u.correo = Consultar("ObtenerCorreo.php", form);
		u.estadoCorreo = true;
		return u;
	}

	// Crea la cuenta con la foto tomada, si hay
	public static bool SetUsuario(string username, string password, string correo) {
		WWWForm form = Formulario();
		form.AddField("Username", username);
		form.AddField("Password", password);
		form.AddField("Correo", correo);
		AgregarFoto(form);
		return Consultar("GuardarUsuario.php", form) == "1";
	}

	// Cambia password y correo, y la foto si hay una nueva
	public static bool UpdateUsuario(int idUsuario, string password, string correo) {
		WWWForm form = Formulario();
		form.AddField("idUsuario", idUsuario);
		form.AddField("Password", password);
		form.AddField("Correo", correo);
		AgregarFoto(form);
		return Consultar("ActualizarUsuario.php", form) == "1";
	}

	// El servidor manda el correo de recuperacion si la direccion esta registrada
	public static bool RecuperarPassword(string correo) {
		WWWForm form = Formulario();
		form.AddField("Correo", correo);
		return Consultar("RecuperarPassword.php", form) == "1";
	}

	public static int GetComentariosSubidos(int idUsuario) {
		WWWForm form = Formulario();
		form.AddField("idUsuario", idUsuario);
		return Numero(Consultar("ObtenerComentariosSubidos.php", form));
	}

	public static int GetTaqueriasSubidas(int idUsuario) {
		WWWForm form = Formulario();
		form.AddField("idUsuario", idUsuario);
		return Numero(Consultar("ObtenerTaqueriasSubidas.php", form));
	}

	// Denuncias que ha hecho el usuario
	public static int GetTaqueriasReportadas(int idUsuario) {
		WWWForm form = Formulario();
		form.AddField("idUsuario", idUsuario);
		return Numero(Consultar("ObtenerTaqueriasReportadas.php", form));
	}
	#endregion

	#region Taquerias
	public static List<TacoTW> GetTacos() {
		List<TacoTW> tacos = new List<TacoTW>();
		string texto = Consultar("ObtenerTacos.php", Formulario());
		if(texto != null) {
			foreach(string t in texto.Split('-')) {
				string[] datos = t.Split('+');
				try {
					TacoTW taco = new TacoTW();
					taco.idTaco = int.Parse(datos[0]);
					taco.Esp = datos[1];
					taco.Eng = datos[2];
					tacos.Add(taco);
				}
				catch(Exception e) {
					Debug.Log("Error Taco: " + e);
				}
			}
		}
		return tacos;
	}

	// Verdadero si ya hay taquerias a menos de area metros
	public static bool AlertaTaqueria(double longitud, double latitud, int area) {
		WWWForm form = Formulario();
		form.AddField("Longitud", "" + longitud);
		form.AddField("Latitud", "" + latitud);
		form.AddField("Area", area);
		string texto = Consultar("ObtenerTaqueriasArea.php", form);
		if(texto != null) {
			foreach(string d in texto.Split('|')) {
				if(d.Length > 11) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Registra la taqueria con su primer comentario y la foto tomada, si hay.
	/// </summary>
	public static bool SetTaqueria(int idUsuario, string nombre, string direccion, Local place, double longitud, double latitud, List<int> idTacos, string titulo, string comentario, int calificacion) {
		WWWForm form = Formulario();
		form.AddField("idUsuario", idUsuario);
		form.AddField("Taqueria", nombre);
		form.AddField("Direccion", direccion);
		form.AddField("Local", (int)place);
		form.AddField("Longitud", "" + longitud);
		form.AddField("Latitud", "" + latitud);
		form.AddField("Tacos", string.Join("-", idTacos));
		form.AddField("Titulo", titulo);
		form.AddField("Comentario", comentario);
		form.AddField("Calificacion", calificacion);
		AgregarFoto(form);
		return Consultar("GuardarTaqueria.php", form) == "1";
	}

	public static void GetTaqueriaImagen(Taqueria t) {
		t.imagen = Imagen("Imagenes/Taqueria/Taqueria_" + t.idTaqueria + ".jpg");
		t.estadoTextura = true;
	}

	// Calificacion y numero de comentarios al dia
	public static void GetCalificacionTotal(Taqueria t) {
		WWWForm form = Formulario();
		form.AddField("idTaqueria", t.idTaqueria);
		string texto = Consultar("ObtenerTaqueria.php", form);
		try {
			string[] datos = texto.Split('*')[0].Split('+');
			t.cantidadComentarios = int.Parse(datos[8]);
			t.calificacion = int.Parse(datos[9]);
		}
		catch(Exception e) {
			Debug.Log("Error Taqueria: " + e);
		}
	}

	// Verdadero si el usuario aun no comenta esta taqueria
	public static bool EstadoComentario(int idUsuario, int idTaqueria) {
		WWWForm form = Formulario();
		form.AddField("idTaqueria", idTaqueria);
		string texto = Consultar("ObtenerComentarios.php", form);
		if(texto == null) {
			return false;
		}
		foreach(string d in texto.Split('|')) {
			string[] datos = d.Split('-');
			if(datos.Length > 2 && datos[2] == "" + idUsuario) {
				return false;
			}
		}
		return true;
	}

	// Verdadero si el usuario aun no denuncia esta taqueria
	public static bool EstadoDenunciaTaqueria(int idUsuario, int idTaqueria) {
		WWWForm form = Formulario();
		form.AddField("idUsuario", idUsuario);
		form.AddField("idTaqueria", idTaqueria);
		return Consultar("ObtenerDenuncia.php", form) == "0";
	}

	public static bool SetDenunciaTaqueria(int idUsuario, int idTaqueria, int reporte) {
		WWWForm form = Formulario();
		form.AddField("idUsuario", idUsuario);
		form.AddField("idTaqueria", idTaqueria);
		form.AddField("Reporte", reporte);
		return Consultar("GuardarDenuncia.php", form) == "1";
	}
	#endregion
}

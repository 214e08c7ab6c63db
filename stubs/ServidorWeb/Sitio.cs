// Stands in for the taqueria app's PHP web server: the endpoints Servidor.cs and Servicios call, over
// HTTP on 127.0.0.1. Users, taquerias, reviews and reports are kept in memory and in datos.json (in
// the folder JUEGO_DATOS, default the "datos" folder beside the program); uploaded photos are stored
// and served under Imagenes/; the taco catalogue comes from datos/tacos.json; the password-recovery
// mail is written to this log instead of being sent.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace ServidorWeb
{
	public class Usuario { public int id { get; set; } public string nombre { get; set; } public string password { get; set; } public string correo { get; set; } }
	public class Taqueria
	{
		public int id { get; set; } public int idUsuario { get; set; } public string nombre { get; set; } public string direccion { get; set; }
		public int local { get; set; } public double longitud { get; set; } public double latitud { get; set; }
		public int dia { get; set; } public int mes { get; set; } public int anio { get; set; } public List<int> tacos { get; set; } = new List<int>();
	}
	public class Comentario { public int id { get; set; } public int idTaqueria { get; set; } public int idUsuario { get; set; } public string titulo { get; set; } public string comentario { get; set; } public int calificacion { get; set; } }
	public class Denuncia { public int idUsuario { get; set; } public int idTaqueria { get; set; } public int reporte { get; set; } }
	public class Taco { public int idTaco { get; set; } public string Esp { get; set; } public string Eng { get; set; } }
	public class Datos
	{
		public List<Usuario> usuarios { get; set; } = new List<Usuario>();
		public List<Taqueria> taquerias { get; set; } = new List<Taqueria>();
		public List<Comentario> comentarios { get; set; } = new List<Comentario>();
		public List<Denuncia> denuncias { get; set; } = new List<Denuncia>();
	}

	public static class Sitio
	{
		const string nombreClave = "API_KEY_NAME", clave = "API_KEY_PLACEHOLDER";
		const int areaBusqueda = 1600; // metres around a "lat,lon" search
		static HttpListener oyente;
		static Datos datos;
		static List<Taco> tacos;
		static string carpeta;
		static readonly object candado = new object();

		public static void Main()
		{
			int puerto = int.Parse(Environment.GetEnvironmentVariable("JUEGO_PUERTO") ?? "8080");
			Iniciar(puerto, Environment.GetEnvironmentVariable("JUEGO_DATOS") ?? Path.Combine(AppContext.BaseDirectory, "datos"));
			Console.WriteLine("Web server on http://127.0.0.1:" + puerto + "/ (data in " + carpeta + ")");
			Thread.Sleep(Timeout.Infinite);
		}

		public static void Iniciar(int puerto, string carpetaDatos)
		{
			carpeta = carpetaDatos;
			Directory.CreateDirectory(carpeta);
			string archivo = Path.Combine(carpeta, "datos.json");
			datos = File.Exists(archivo) ? JsonSerializer.Deserialize<Datos>(File.ReadAllText(archivo)) : new Datos();
			tacos = JsonSerializer.Deserialize<List<Taco>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "datos", "tacos.json")));
			oyente = new HttpListener();
			oyente.Prefixes.Add("http://127.0.0.1:" + puerto + "/");
			oyente.Start();
			HttpListener o = oyente;
			Task.Run(async () =>
			{
				while (o.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = await o.GetContextAsync(); } catch (Exception) { return; }
					_ = Task.Run(() => Atender(ctx));
				}
			});
		}

		public static void Detener() { if (oyente != null) { oyente.Close(); oyente = null; } }

		static void Atender(HttpListenerContext ctx)
		{
			string ruta = ctx.Request.Url.AbsolutePath;
			int estado = 200;
			byte[] cuerpo = new byte[0];
			try
			{
				int i = ruta.IndexOf("/Imagenes/");
				if (i >= 0)
				{
					string archivo = Path.Combine(carpeta, ruta.Substring(i + 1));
					if (!ruta.Contains("..") && File.Exists(archivo)) cuerpo = File.ReadAllBytes(archivo); else estado = 404;
				}
				else
				{
					NameValueCollection f = HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
					string pagina = ruta.Substring(ruta.LastIndexOf('/') + 1);
					string respuesta = null;
					// every page but ObtenerTaqueriasLatest.php gets the key field from its callers
					if (pagina != "ObtenerTaqueriasLatest.php" && f[nombreClave] != clave) estado = 403;
					else lock (candado) respuesta = Responder(pagina, f);
					if (estado == 200 && respuesta == null) estado = 404;
					if (respuesta != null) cuerpo = Encoding.UTF8.GetBytes(respuesta);
				}
			}
			catch (Exception e) { estado = 500; Console.WriteLine(ruta + ": " + e.Message); }
			ctx.Response.StatusCode = estado;
			ctx.Response.ContentType = "text/plain; charset=utf-8";
			ctx.Response.ContentLength64 = cuerpo.Length;
			ctx.Response.OutputStream.Write(cuerpo, 0, cuerpo.Length);
			ctx.Response.Close();
		}

		static string Responder(string pagina, NameValueCollection f)
		{
			Taqueria t = datos.taquerias.FirstOrDefault(x => x.id == N(f["idTaqueria"]));
			Comentario c = datos.comentarios.FirstOrDefault(x => x.id == N(f["idComentarios"]));
			Usuario u = datos.usuarios.FirstOrDefault(x => x.id == N(f["idUsuario"]));
			Usuario porNombre = datos.usuarios.FirstOrDefault(x => Igual(x.nombre, f["Username"]));
			switch (pagina)
			{
				// taquerias: records "id+idUsuario+local+lon+lat+d+m+y+reviews+rating+metres*TACO-TACO", lists joined by '|'
				case "ObtenerTaqueria.php":
					return t == null ? "0" : Registro(t, 0);
				case "ObtenerTaquerias.php":
					return Lista(datos.taquerias, D(f["Latitud"]), D(f["Longitud"]));
				case "ObtenerTaqueriasArea.php":
				case "ObtenerTaqueriasLatest.php":
					{
						double lat = D(f["Latitud"]), lon = D(f["Longitud"]);
						return Lista(datos.taquerias.Where(x => Distancia(lat, lon, x.latitud, x.longitud) <= N(f["Area"])), lat, lon);
					}
				case "ObtenerTaqueriasBusqueda.php":
					{
						string texto = (f["Taqueria"] ?? "").Trim();
						double lat = D(f["Latitud"]), lon = D(f["Longitud"]);
						bool esp = f["Idioma"] == "Esp";
						return Lista(datos.taquerias.Where(x => Contiene(x.nombre, texto) || Contiene(x.direccion, texto)
							|| x.tacos.Any(id => tacos.Any(tc => tc.idTaco == id && Contiene(esp ? tc.Esp : tc.Eng, texto)))
							|| ((lat != 0 || lon != 0) && Distancia(lat, lon, x.latitud, x.longitud) <= areaBusqueda)),
							D(f["LatitudGPS"]), D(f["LongitudGPS"]));
					}
				case "ObtenerNombreTaqueria.php": return t == null ? "" : t.nombre;
				case "ObtenerDireccionTaqueria.php": return t == null ? "" : t.direccion;
				case "ObtenerTacos.php": return string.Join("-", tacos.Select(x => x.idTaco + "+" + x.Esp + "+" + x.Eng));
				case "GuardarTaqueria.php":
					{
						if (u == null || string.IsNullOrEmpty(f["Taqueria"]) || N(f["Calificacion"]) < 0 || N(f["Calificacion"]) > 4) return "0";
						DateTime hoy = DateTime.Now;
						Taqueria n = new Taqueria
						{
							id = datos.taquerias.Select(x => x.id).DefaultIfEmpty(0).Max() + 1, idUsuario = u.id, nombre = f["Taqueria"], direccion = f["Direccion"] ?? "",
							local = N(f["Local"]), longitud = D(f["Longitud"]), latitud = D(f["Latitud"]), dia = hoy.Day, mes = hoy.Month, anio = hoy.Year,
							tacos = (f["Tacos"] ?? "").Split('-').Select(N).Where(id => tacos.Any(x => x.idTaco == id)).ToList()
						};
						datos.taquerias.Add(n);
						GuardarImagen(f["Foto"], "Taqueria", n.id);
						return NuevoComentario(n, u, f);
					}
				// reviews: "idComentario-idTaqueria-idUsuario-nivel-reputacion-calificacion-comentariosSubidos", joined by '|'
				case "ObtenerComentarios.php":
					return string.Join("|", datos.comentarios.Where(x => t != null && x.idTaqueria == t.id).Select(x =>
					{
						Usuario a = datos.usuarios.FirstOrDefault(y => y.id == x.idUsuario);
						return x.id + "-" + x.idTaqueria + "-" + x.idUsuario + "-" + Nivel(a) + "-" + Reputacion(a) + "-" + x.calificacion + "-" + Comentarios(x.idUsuario);
					}));
				case "ObtenerComentario.php": return c == null ? "" : c.comentario;
				case "ObtenerTituloComentario.php": return c == null ? "" : c.titulo;
				case "GuardarComentario.php":
					return t == null || u == null ? "0" : NuevoComentario(t, u, f);
				case "ObtenerComentariosSubidos.php": return "" + Comentarios(N(f["idUsuario"]));
				case "ObtenerTaqueriasSubidas.php": return "" + datos.taquerias.Count(x => x.idUsuario == N(f["idUsuario"]));
				// reports
				case "ObtenerDenuncia.php":
					return datos.denuncias.Any(x => x.idUsuario == N(f["idUsuario"]) && x.idTaqueria == N(f["idTaqueria"])) ? "1" : "0";
				case "GuardarDenuncia.php":
					if (t == null || u == null || N(f["Reporte"]) == 0 || datos.denuncias.Any(x => x.idUsuario == u.id && x.idTaqueria == t.id)) return "0";
					datos.denuncias.Add(new Denuncia { idUsuario = u.id, idTaqueria = t.id, reporte = N(f["Reporte"]) });
					Guardar();
					return "1";
				case "ObtenerTaqueriasReportadas.php": return "" + datos.denuncias.Count(x => x.idUsuario == N(f["idUsuario"]));
				// users: "0" or "idUsuario|avatar|nivel|reputacion"
				case "ObtenerUsuario.php":
					{
						Usuario a = datos.usuarios.FirstOrDefault(x => Igual(x.nombre, f["Username"]) && x.password == f["Password"]);
						return a == null ? "0" : a.id + "|" + (File.Exists(Imagen("Cuenta", a.id)) ? 1 : 0) + "|" + Nivel(a) + "|" + Reputacion(a);
					}
				case "ObtenerUsername.php":
					return f["Key"] != "USERNAME_KEY_PLACEHOLDER" || u == null ? "" : u.nombre;
				case "ObtenerPassword.php":
					return f["Key"] != "PASSWORD_KEY_PLACEHOLDER" || u == null || u != porNombre || u.password != f["Password"] ? "" : u.password;
				case "ObtenerCorreo.php":
					return porNombre == null || porNombre.password != f["Password"] ? "" : porNombre.correo;
				case "CompararUsuario.php": return porNombre == null ? "0" : "1";
				case "CompararCorreo.php": return datos.usuarios.Any(x => Igual(x.correo, f["Correo"])) ? "1" : "0";
				case "GuardarUsuario.php":
					{
						if (string.IsNullOrEmpty(f["Username"]) || string.IsNullOrEmpty(f["Password"]) || string.IsNullOrEmpty(f["Correo"])
							|| porNombre != null || datos.usuarios.Any(x => Igual(x.correo, f["Correo"]))) return "0";
						Usuario n = new Usuario { id = datos.usuarios.Select(x => x.id).DefaultIfEmpty(0).Max() + 1, nombre = f["Username"], password = f["Password"], correo = f["Correo"] };
						datos.usuarios.Add(n);
						GuardarImagen(f["Foto"], "Cuenta", n.id);
						Guardar();
						return "1";
					}
				case "ActualizarUsuario.php":
					if (u == null || string.IsNullOrEmpty(f["Password"]) || string.IsNullOrEmpty(f["Correo"])
						|| datos.usuarios.Any(x => x != u && Igual(x.correo, f["Correo"]))) return "0";
					u.password = f["Password"];
					u.correo = f["Correo"];
					GuardarImagen(f["Foto"], "Cuenta", u.id);
					Guardar();
					return "1";
				case "RecuperarPassword.php":
					{
						Usuario a = datos.usuarios.FirstOrDefault(x => Igual(x.correo, f["Correo"]));
						if (a == null) return "0";
						Console.WriteLine("[mail] To: " + a.correo + "\n[mail] Subject: Password recovery\n[mail] Hello " + a.nombre + ", your password is: " + a.password);
						return "1";
					}
			}
			return null;
		}

		// A review: one per user and taqueria, rating 0-4
		static string NuevoComentario(Taqueria t, Usuario u, NameValueCollection f)
		{
			int calificacion = N(f["Calificacion"]);
			if (calificacion < 0 || calificacion > 4 || datos.comentarios.Any(x => x.idTaqueria == t.id && x.idUsuario == u.id)) return "0";
			datos.comentarios.Add(new Comentario
			{
				id = datos.comentarios.Select(x => x.id).DefaultIfEmpty(0).Max() + 1, idTaqueria = t.id, idUsuario = u.id,
				titulo = f["Titulo"] ?? "", comentario = f["Comentario"] ?? "", calificacion = calificacion
			});
			Guardar();
			return "1";
		}

		static string Lista(IEnumerable<Taqueria> lista, double lat, double lon)
		{
			return string.Join("|", lista.Select(x => Registro(x, Distancia(lat, lon, x.latitud, x.longitud))));
		}

		static string Registro(Taqueria t, int metros)
		{
			List<Comentario> cs = datos.comentarios.Where(x => x.idTaqueria == t.id).ToList();
			// the rating is the rounded mean of the rated reviews (a review without rating sends 0)
			List<int> notas = cs.Where(x => x.calificacion > 0).Select(x => x.calificacion).ToList();
			int calificacion = notas.Count == 0 ? 0 : (int)Math.Round(notas.Average(), MidpointRounding.AwayFromZero);
			return string.Join("+", t.id, t.idUsuario, t.local, t.longitud.ToString(CultureInfo.InvariantCulture), t.latitud.ToString(CultureInfo.InvariantCulture),
				t.dia, t.mes, t.anio, cs.Count, calificacion, metros)
				+ "*" + string.Join("-", tacos.Where(x => t.tacos.Contains(x.idTaco)).Select(x => x.idTaco + "+" + x.Esp + "+" + x.Eng));
		}

		// Same spherical law of cosines as the app (DatosTacoApp), in metres
		static int Distancia(double lat1, double lon1, double lat2, double lon2)
		{
			double M_PI = 0.01745329, M_1_PI = 57.29577951;
			double a = Math.Sin(lat2 * M_PI) * Math.Sin(lat1 * M_PI) + Math.Cos(lat2 * M_PI) * Math.Cos(lat1 * M_PI) * Math.Cos((lon2 - lon1) * M_PI);
			return (int)(Math.Acos(Math.Max(-1, Math.Min(1, a))) * M_1_PI * 111.302 * 1000);
		}

		// Level and medal (0-3) grow with the reviews and taquerias a user has uploaded
		static int Puntos(Usuario u) { return u == null ? 0 : Comentarios(u.id) + datos.taquerias.Count(x => x.idUsuario == u.id); }
		static int Nivel(Usuario u) { return 1 + Puntos(u) / 5; }
		static int Reputacion(Usuario u) { return Math.Min(3, Puntos(u) / 5); }
		static int Comentarios(int idUsuario) { return datos.comentarios.Count(x => x.idUsuario == idUsuario); }

		static string Imagen(string tipo, int id) { return Path.Combine(carpeta, "Imagenes", tipo, tipo + "_" + id + ".jpg"); }
		// The app sends the photo (PNG bytes) as Base64 text
		static void GuardarImagen(string base64, string tipo, int id)
		{
			if (string.IsNullOrEmpty(base64)) return;
			Directory.CreateDirectory(Path.Combine(carpeta, "Imagenes", tipo));
			File.WriteAllBytes(Imagen(tipo, id), Convert.FromBase64String(base64));
		}

		static void Guardar() { File.WriteAllText(Path.Combine(carpeta, "datos.json"), JsonSerializer.Serialize(datos)); }

		static bool Igual(string a, string b) { return a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase); }
		static bool Contiene(string a, string b) { return b != "" && a != null && a.IndexOf(b, StringComparison.OrdinalIgnoreCase) >= 0; }
		static int N(string s) { int n; return int.TryParse(s, out n) ? n : 0; }
		static double D(string s) { double d; return double.TryParse((s ?? "").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; }
	}
}

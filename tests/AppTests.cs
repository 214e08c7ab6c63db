// The taqueria app's jobs through its screens, against the web server replacement started here on a
// loopback port with a temporary data folder (JUEGO_SERVIDOR points at it), then the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AppTests : IDisposable
{
	static readonly string datos = Path.Combine(Path.GetTempPath(), "datos-" + Guid.NewGuid().ToString("N"));
	static readonly System.Random azar = new System.Random();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

	// One server for the whole run, started before Servidor first reads its address
	static AppTests()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int puerto = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		ServidorWeb.Sitio.Iniciar(puerto, datos);
		Environment.SetEnvironmentVariable("JUEGO_SERVIDOR", "http://127.0.0.1:" + puerto + "/tacopedia/");
		AppDomain.CurrentDomain.ProcessExit += (s, e) => { ServidorWeb.Sitio.Detener(); Directory.Delete(datos, true); };
	}

	public AppTests()
	{
		Motor.CarpetaPrefs = prefs;
		Motor.Reiniciar();
		var registro = (Dictionary<string, Action>)Type.GetType("Escenarios, Inicio").GetMethod("Registro", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
		Motor.ConstruirEscena = n => { if (registro.TryGetValue(n, out Action a)) a(); };
		DatosTacoApp.ResetAll();
		DatosTacoApp.filtroBusqueda = Filtro.Best;
		DatosNuevaCuenta.Reset();
		DatosNuevaTaqueria.Reset();
		Foto.Reset();
		AdministradorEscenas.Reset();
	}

	public void Dispose() { Motor.Reiniciar(); if (Directory.Exists(prefs)) Directory.Delete(prefs, true); }

	static void Cargar(string escena) { Application.LoadLevel(escena); Motor.Frame(); Motor.Frames(3); }
	// what a wired UI button does: the call, then a frame
	static void Hacer(Action a) { Motor.enFrame = true; try { a(); } finally { Motor.enFrame = false; } Motor.Frame(); }
	static T Script<T>() { return (T)(object)UnityEngine.Object.FindObjectOfType(typeof(T)); }
	static void Escribir(string campo, string texto) { ((InputField)GameObject.Find(campo).GetComponent(typeof(InputField))).text = texto; }
	static string Texto(string objeto) { return ((Text)GameObject.Find(objeto).GetComponent(typeof(Text))).text; }
	static bool Visible(string objeto) { return GameObject.Find(objeto) != null; }
	static string Nuevo() { return "u" + Guid.NewGuid().ToString("N").Substring(0, 8); }
	static Usuario Cuenta(string nombre) { Servicios.SetUsuario(nombre, "secreto1", nombre + "@x.com"); return Servicios.GetUsuario(nombre, "secreto1"); }
	// a place of its own for each test, far from the others
	static Vector2 Lugar() { Vector2 p = new Vector2(15 + (float)azar.NextDouble() * 10, -105 + (float)azar.NextDouble() * 10); Motor.Gps(p.x, p.y); return p; }
	// Main menu's TacoApp loads the welcome screen, which goes on to the map
	static void EntrarApp() { Cargar("welcomeScreen"); Motor.Esperar(3.5f); }

	[Fact]
	public void SignInFromTheMapBannerKeepsSavesAndShowsTheUser()
	{
		string n = Nuevo();
		Cuenta(n);
		EntrarApp();
		Hacer(() => Script<Principal>().BotonLogin());
		Motor.Frames(2);
		Escribir("username", n);
		Escribir("password", "secreto1");
		Hacer(() => Script<Login>().BotonLogin());
		Motor.Esperar(2);
		Assert.Equal("mainScreenMap", Application.loadedLevelName);
		Assert.Equal(n, Texto("Principal/nombreUsuarioBanner"));
		Assert.Equal(n + "@x.com", DatosTacoApp.usuario.correo);
		Assert.Equal(n, Servicios.CargarUsuarioLocal().nombre);
	}

	[Fact]
	public void RegisterWithAPhotoFromTheCameraScreenReturnsSignedIn()
	{
		string n = Nuevo();
		EntrarApp();
		Hacer(() => Script<Principal>().BotonRegistrar());
		Motor.Frames(2);
		Escribir("username", n);
		Escribir("password", "secreto1");
		Escribir("repetirPassword", "secreto1");
		Escribir("correo", n + "@x.com");
		Hacer(() => Script<Registrar>().BotonTomarFoto());
		Motor.Frames(2);
		Hacer(() => Script<TomarFoto>().BotonTomarFoto());
		Motor.Frames(6);
		Assert.True(Visible("Registrar/imagenParent"));
		Hacer(() => Script<Registrar>().BotonRegistrarCuenta());
		Motor.Frames(3);
		Assert.True(Visible("Registrar/alertaExitosa"));
		Hacer(() => Script<Registrar>().BotonCerrarMensajeExitoso());
		Motor.Frames(3);
		Assert.Equal("mainScreenMap", Application.loadedLevelName);
		Assert.Equal(n, Texto("Principal/nombreUsuarioBanner"));
		Assert.NotNull(DatosTacoApp.usuario.imagen);
	}

	[Fact]
	public void TheSavedUserSignsInAtStartAndSigningOutForgetsIt()
	{
		string n = Nuevo();
		Servicios.GuardarUsuarioLocal(Cuenta(n));
		EntrarApp();
		Assert.Equal(n, Texto("Principal/nombreUsuarioBanner"));
		Hacer(() => Script<Principal>().BotonLogout());
		Motor.Frames(3);
		Assert.Equal(0, DatosTacoApp.usuario.idUsuario);
		Assert.Null(Servicios.CargarUsuarioLocal());
		Assert.True(Visible("Principal/Login") && !Visible("Principal/Logout"));
	}

	[Fact]
	public void AWrongPasswordShowsTheLoginAlertAndSignsNobodyIn()
	{
		string n = Nuevo();
		Cuenta(n);
		Cargar("loginScreen");
		Escribir("username", n);
		Escribir("password", "secreto2");
		Hacer(() => Script<Login>().BotonLogin());
		Motor.Esperar(1);
		Assert.True(Visible("Login/alertaLogin"));
		Assert.Null(Servicios.CargarUsuarioLocal());
		Assert.Null(Servicios.GetUsuario(n, "secreto2"));
	}

	[Fact]
	public void ATakenUserNameThenATakenEmailAreRefusedWithTheirMessages()
	{
		string n = Nuevo();
		Cuenta(n);
		Cargar("userRegister");
		Registrar r = Script<Registrar>();
		Escribir("password", "secreto1");
		Escribir("repetirPassword", "secreto1");
		foreach (string[] caso in new[] { new[] { n.ToUpper(), Nuevo() + "@x.com", "textoUsername" }, new[] { Nuevo(), n + "@x.com", "textoCorreo" } })
		{
			Escribir("username", caso[0]);
			Escribir("correo", caso[1]);
			Hacer(() => { r.ValidarUsuario(); r.ValidarPassword(); r.ValidarCorreo(); r.BotonRegistrarCuenta(); });
			Motor.Frames(2);
			Assert.True(Visible("Registrar/alertaFallida/" + caso[2]));
			Hacer(r.BotonCerrarMensajeFallido);
		}
		Assert.False(Servicios.SetUsuario(n, "secreto1", Nuevo() + "@x.com"));
	}

	[Fact]
	public void UserNamesAndEmailsMustHaveTheirFormats()
	{
		Assert.True(ValidarCadena.Usuario("ana_99"));
		Assert.False(ValidarCadena.Usuario("an"));
		Assert.False(ValidarCadena.Usuario("ana maria"));
		Assert.False(ValidarCadena.Usuario(""));
		Assert.True(ValidarCadena.Correo("ana@correo.mx"));
		Assert.False(ValidarCadena.Correo("ana@correo"));
		Assert.False(ValidarCadena.Correo("ana correo@x.mx"));
		Assert.False(ValidarCadena.Correo(""));
	}

	[Fact]
	public void RecoveryTellsEmptyAndMalformedFromUnknownAndMailsARegisteredAddress()
	{
		string n = Nuevo();
		Cuenta(n);
		Cargar("loginScreen");
		Login l = Script<Login>();
		foreach (string[] caso in new[] { new[] { "", "textoVacio" }, new[] { "no es correo", "textoVacio" }, new[] { Nuevo() + "@x.com", "textoNoexiste" } })
		{
			Hacer(l.BotonAbrirRecuperarCuenta);
			Escribir("correo", caso[0]);
			Hacer(l.BotonRecuperarCuenta);
			Assert.True(Visible("Login/alertaRecuperarFallido/" + caso[1]));
			Hacer(l.BotonCerrarPanelRecuperar);
		}
		Hacer(l.BotonAbrirRecuperarCuenta);
		Escribir("correo", n + "@x.com");
		Hacer(l.BotonRecuperarCuenta);
		Assert.True(Visible("Login/alertaRecuperarExitoso"));
	}
}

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

public class AppTests : Partida
{
	static readonly System.Random azar = new System.Random();

	public AppTests()
	{
		DatosTacoApp.ResetAll();
		DatosTacoApp.filtroBusqueda = Filtro.Best;
		DatosNuevaCuenta.Reset();
		DatosNuevaTaqueria.Reset();
		Foto.Reset();
		AdministradorEscenas.Reset();
	}

	static new void Cargar(string escena) { Application.LoadLevel(escena); Motor.Frame(); Motor.Frames(3); }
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
	static void Taqueria(Usuario u, string nombre, Local local, double lat, double lon, int calificacion, int taco)
	{
		Assert.True(Servicios.SetTaqueria(u.idUsuario, nombre, "Calle 1", local, lon, lat, new List<int> { taco }, "Titulo", "Texto", calificacion));
	}
	static string[] Filas() { return UnityEngine.Object.FindObjectsOfType(typeof(LlenarTaqueria)).Select(f => ((LlenarTaqueria)f).nombre.text).OrderBy(x => x).ToArray(); }
	// the signed-in reader opens, from the list, the one taqueria at its place
	static InfoTaqueria AbrirTaqueria(Usuario lector)
	{
		Servicios.GuardarUsuarioLocal(lector);
		EntrarApp();
		Hacer(Script<Principal>().BotonEscenaBusquedasLista);
		Motor.Esperar(1);
		Hacer(Script<LlenarTaqueria>().BotonInfoTaqueria);
		Motor.Frames(3);
		return Script<InfoTaqueria>();
	}
	static void Marcar(string objeto) { FiltroTacos ft = (FiltroTacos)GameObject.Find(objeto).GetComponent(typeof(FiltroTacos)); ft.toggle.isOn = true; Hacer(ft.CambiarEstado); }
	static void TomarFoto() { Motor.Frames(2); Hacer(Script<TomarFoto>().BotonTomarFoto); Motor.Frames(6); }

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
		TomarFoto();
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

	[Fact]
	public void AddATaqueriaWithPhotoTacosAndAFirstReviewThenItsRowAndMarkerShow()
	{
		Lugar();
		Servicios.GuardarUsuarioLocal(Cuenta(Nuevo()));
		EntrarApp();
		Hacer(Script<Principal>().BotonAgregar);
		Motor.Frames(3);
		Assert.Equal("newTacoPlace", Application.loadedLevelName);
		RegistrarTaqueria r = Script<RegistrarTaqueria>();
		Escribir("nombre", "El Vilsito");
		Escribir("direccion", "Av Cuauhtemoc 1");
		Escribir("titulo", "Rico");
		Escribir("comentario", "Muy bueno");
		Hacer(r.BotonFiltroPlace);
		r.restaurant.isOn = true;
		Hacer(r.llenar.ToggleRestaurant);
		Hacer(r.BotonFiltroTacos);
		Marcar("Taco_1");
		Marcar("Taco_3");
		Hacer(r.BotonFoto);
		TomarFoto();
		r = Script<RegistrarTaqueria>();
		Hacer(r.BotonRadio3);
		Assert.Equal("Good", Texto("RegistrarTaqueria/s7_rate1"));
		Hacer(r.BotonOK);
		Assert.True(Visible("RegistrarTaqueria/alertaExitosa"));
		Hacer(r.BotonCerrarMensajeExitoso);
		Motor.Esperar(2);
		LlenarTaqueria fila = Script<LlenarTaqueria>();
		Assert.Equal(new[] { "El Vilsito", "Av Cuauhtemoc 1", "Pastor, Steak", "1 reviews" }, new[] { fila.nombre.text, fila.direccion.text, fila.tacos.text, fila.reviews.text });
		Assert.Equal(Local.Restaurante, fila.taqueria.local);
		Servicios.GetTaqueriaImagen(fila.taqueria);
		Assert.NotNull(fila.taqueria.imagen);
		Hacer(Script<PrincipalLista>().BotonIrMapa);
		Motor.Esperar(2);
		string marker = "Markers/Marker" + fila.taqueria.idTaqueria;
		Assert.False(Visible(marker + "/poputInfo" + fila.taqueria.idTaqueria));
		Vector2 pin = Motor.EnPantalla(GameObject.Find(marker + "/Imagen" + fila.taqueria.idTaqueria));
		Motor.Tocar(pin.x, pin.y);
		Motor.Frames(2);
		Assert.Equal("El Vilsito", ((TextMesh)GameObject.Find(marker + "/poputInfo" + fila.taqueria.idTaqueria + "/NombreTaqueria").GetComponent(typeof(TextMesh))).text);
	}

	[Fact]
	public void AddingWithinTheWarningDistanceListsTheTaqueriasAlreadyThere()
	{
		Vector2 p = Lugar();
		Usuario u = Cuenta(Nuevo());
		Taqueria(u, "Los Cocuyos", Local.Carro, p.x, p.y, 4, 2);
		Servicios.GuardarUsuarioLocal(u);
		EntrarApp();
		Hacer(Script<Principal>().BotonAgregar);
		Motor.Esperar(1);
		Assert.Equal("newTacoPlaceWarning", Application.loadedLevelName);
		Assert.Equal(new[] { "Los Cocuyos" }, Filas());
	}

	[Fact]
	public void AnotherUserReviewsOnceAndTheRatingAndCountChange()
	{
		Vector2 p = Lugar();
		Taqueria(Cuenta(Nuevo()), "El Torito", Local.Restaurante, p.x, p.y, 4, 1);
		InfoTaqueria i = AbrirTaqueria(Cuenta(Nuevo()));
		Hacer(i.BotonAbrirReview);
		Escribir("tituloReview", "Normal");
		Escribir("textoReview", "Ni bueno ni malo");
		Hacer(i.BotonRadio2);
		Hacer(i.BotonDoneReview);
		Motor.Frames(3);
		Assert.True(Visible("InfoTaqueria/mensajeReviewExitoso"));
		Assert.Equal(3, DatosTacoApp.taqueriaActual.calificacion);
		Assert.Equal(2, DatosTacoApp.taqueriaActual.cantidadComentarios);
		Hacer(i.BotonCerrarMensajeExitoso);
		Motor.Esperar(1);
		Assert.Equal("(2)", Texto("InfoTaqueria/numeroReviewsTaqueria"));
		Cargar("viewTacoPlaceList");
		Assert.False(Script<InfoTaqueria>().botonReview.interactable);
	}

	[Fact]
	public void AUserReportsATaqueriaOnlyOnce()
	{
		Vector2 p = Lugar();
		Taqueria(Cuenta(Nuevo()), "La Polar", Local.Restaurante, p.x, p.y, 1, 1);
		Usuario lector = Cuenta(Nuevo());
		InfoTaqueria i = AbrirTaqueria(lector);
		Hacer(i.BotonAbirReporte);
		Hacer(() => i.BotonToogle(2));
		Hacer(i.BotonDoneReportar);
		Assert.True(Visible("InfoTaqueria/mensajeDenunciaExitosa"));
		Assert.False(i.botonReportar.interactable);
		Assert.False(Servicios.SetDenunciaTaqueria(lector.idUsuario, DatosTacoApp.taqueriaActual.idTaqueria, 3));
		Assert.Equal(1, Servicios.GetTaqueriasReportadas(lector.idUsuario));
	}

	[Fact]
	public void TheProfileCountsTheUsersReviewsTaqueriasAndReports()
	{
		Vector2 p = Lugar();
		Usuario u = Cuenta(Nuevo());
		Taqueria(u, "Mia", Local.Carro, p.x, p.y, 3, 1);
		Taqueria(Cuenta(Nuevo()), "Ajena", Local.Carro, p.x, p.y, 3, 1);
		Servicios.GuardarUsuarioLocal(u);
		EntrarApp();
		Hacer(Script<Principal>().BotonEscenaBusquedasLista);
		Motor.Esperar(1);
		LlenarTaqueria ajena = UnityEngine.Object.FindObjectsOfType(typeof(LlenarTaqueria)).Cast<LlenarTaqueria>().First(f => f.nombre.text == "Ajena");
		Servicios.SetDenunciaTaqueria(u.idUsuario, ajena.taqueria.idTaqueria, 1);
		Hacer(Script<PrincipalLista>().BotonPerfil);
		Motor.Frames(3);
		Assert.Equal(new[] { "1", "1", "1" }, new[] { Texto("Perfil/totalComentarios"), Texto("Perfil/totalTaqueriasSubidas"), Texto("Perfil/totalComentariosReportados") });
	}

	// a new account on its edit screen, changing its password to "nuevo123" after typing the old one given
	static EditarPerfil NuevoPassword(string n, string anterior)
	{
		DatosTacoApp.usuario = Cuenta(n);
		Cargar("userInfoEdit");
		EditarPerfil e = Script<EditarPerfil>();
		e.cambiarPassword.isOn = true;
		Hacer(e.BotonCambiarPassword);
		Escribir("oldPassword", anterior);
		Escribir("newPassword", "nuevo123");
		Escribir("repetirNewPassword", "nuevo123");
		return e;
	}

	[Fact]
	public void EditingTheProfileSavesANewEmailPasswordAndPhoto()
	{
		string n = Nuevo();
		EditarPerfil e = NuevoPassword(n, "secreto1");
		Escribir("correo", n + "@nuevo.mx");
		Hacer(e.BotonTomarFoto);
		TomarFoto();
		e = Script<EditarPerfil>();
		Hacer(() => { e.ValidarOldPassword(); e.ValidarPassword(); e.ValidarCorreo(); e.BotonActualizarCuenta(); });
		Motor.Frames(3);
		Assert.True(Visible("EditarPerfil/alertaExitosa"));
		Usuario u = Servicios.GetUsuario(n, "nuevo123");
		Assert.Equal(n + "@nuevo.mx", u.correo);
		Assert.NotNull(u.imagen);
		Assert.Equal("nuevo123", Servicios.CargarUsuarioLocal().password);
	}

	[Fact]
	public void ChangingThePasswordNeedsTheOldOne()
	{
		string n = Nuevo();
		EditarPerfil e = NuevoPassword(n, "otra1234");
		Hacer(e.BotonActualizarCuenta);
		Motor.Frames(3);
		Assert.True(Visible("EditarPerfil/alertaFallida/textoOldPassword"));
		Assert.Null(Servicios.GetUsuario(n, "nuevo123"));
	}

	[Fact]
	public void SortingOrdersByRatingDistanceDateAndReviews()
	{
		Servidor s = (Servidor)new GameObject("s").AddComponent(typeof(Servidor));
		Func<Filtro, int[]> orden = f => s.OrdenarTaquerias(new List<Taqueria>
		{
			new Taqueria { idTaqueria = 1, calificacion = 2, distancia = 300, year = 2024, month = 5, day = 1, cantidadComentarios = 9 },
			new Taqueria { idTaqueria = 2, calificacion = 4, distancia = 900, year = 2024, month = 6, day = 2, cantidadComentarios = 1 },
			new Taqueria { idTaqueria = 3, calificacion = 1, distancia = 100, year = 2024, month = 6, day = 9, cantidadComentarios = 4 },
		}, f).Select(t => t.idTaqueria).ToArray();
		Assert.Equal(new[] { 2, 1, 3 }, orden(Filtro.Best));
		Assert.Equal(new[] { 3, 1, 2 }, orden(Filtro.Near));
		Assert.Equal(new[] { 3, 2, 1 }, orden(Filtro.Latest));
		Assert.Equal(new[] { 1, 3, 2 }, orden(Filtro.Comments));
	}

	[Fact]
	public void TacoFiltersKeepTheTaqueriasServingThemAndPlaceFiltersNarrowThem()
	{
		Vector2 p = Lugar();
		Usuario u = Cuenta(Nuevo());
		Taqueria(u, "Uno", Local.Restaurante, p.x, p.y, 3, 2);
		Taqueria(u, "Dos", Local.Carro, p.x, p.y, 3, 2);
		Taqueria(u, "Tres", Local.Carro, p.x, p.y, 3, 5);
		EntrarApp();
		Hacer(Script<Principal>().BotonEscenaBusquedasLista);
		Motor.Esperar(1);
		Assert.Equal(new[] { "Dos", "Tres", "Uno" }, Filas());
		PrincipalLista l = Script<PrincipalLista>();
		Hacer(l.BotonFiltroTacos);
		Marcar("Taco_2");
		Motor.Frames(5);
		Assert.Equal(new[] { "Dos", "Uno" }, Filas());
		Hacer(l.BotonFiltroPlace);
		AdministradorFiltroTacos f = Script<AdministradorFiltroTacos>();
		f.carro.isOn = true;
		Hacer(f.ToggleCarro);
		Motor.Frames(5);
		Hacer(l.BotonBuscar);
		Motor.Esperar(1);
		Assert.Equal(new[] { "Dos" }, Filas());
		Hacer(((MiniFiltro)GameObject.Find("MiniFiltro_2").GetComponent(typeof(MiniFiltro))).Cerrar);
		Motor.Frames(6);
		Hacer(l.BotonBuscar);
		Motor.Esperar(1);
		Assert.Equal(new[] { "Dos", "Tres" }, Filas());
	}

	[Fact]
	public void ASearchByNameFindsFarTaqueriasAndShowsMetresUnderAKilometreThenKilometres()
	{
		Vector2 p = Lugar();
		string n = Nuevo();
		Usuario u = Cuenta(n);
		Taqueria(u, n + " cerca", Local.Carro, p.x + 0.0045, p.y, 3, 1);
		Taqueria(u, n + " lejos", Local.Carro, p.x + 0.0225, p.y, 3, 1);
		EntrarApp();
		Hacer(Script<Principal>().BotonEscenaBusquedasLista);
		Motor.Esperar(1);
		Escribir("textoBusqueda", n);
		Hacer(Script<PrincipalLista>().BotonBuscar);
		Motor.Esperar(2);
		Dictionary<string, string> d = UnityEngine.Object.FindObjectsOfType(typeof(LlenarTaqueria)).Cast<LlenarTaqueria>().ToDictionary(f => f.nombre.text, f => f.distancia.text);
		Assert.Matches("^(49|50)[0-9] Mts$", d[n + " cerca"]);
		Assert.Equal("2 Km", d[n + " lejos"]);
	}
}

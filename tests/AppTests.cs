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

/// <summary>
/// Every test starts from app data reset by the constructor. It reaches a screen either through the
/// main menu or by loading the scene directly, presses buttons through Hacer, waits in frames or
/// seconds of engine time, and then checks GameObjects found by path.
/// </summary>
public class AppTests : Partida
{
	/// <summary>
	/// Shared by Lugar, so each test gets its own random spot.
	/// </summary>
	static readonly System.Random azar = new System.Random();

	/// <summary>
	/// Static app state is cleared before each test so nothing carries over from an earlier one;
	/// the network is marked reachable because Application.internetReachability reads Motor.Red.
	/// </summary>
	public AppTests()
	{
		DatosTacoApp.ResetAll();
		DatosTacoApp.filtroBusqueda = Filtro.Best;
		DatosNuevaCuenta.Reset();
		DatosNuevaTaqueria.Reset();
		Foto.Reset();
		AdministradorEscenas.Reset();
		Motor.Red = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	/// <summary>
	/// This hides Partida.Cargar. The first Frame performs the recorded load, and the three after
	/// it let the new scene's scripts run before the test looks at them.
	/// </summary>
	static new void Cargar(string escena) { Application.LoadLevel(escena); Motor.Frame(); Motor.Frames(3); }
	// what a wired UI button does: the call, then a frame
	static void Hacer(Action a) { Motor.enFrame = true; try { a(); } finally { Motor.enFrame = false; } Motor.Frame(); }
	/// <summary>
	/// The cast goes through object because FindObjectOfType returns UnityEngine.Object and T has
	/// no constraint; the result is null when nothing of type T exists.
	/// </summary>
	static T Script<T>() { return (T)(object)UnityEngine.Object.FindObjectOfType(typeof(T)); }
	/// <summary>
	/// If no object has that name, Find gives null and the call fails rather than writing nowhere.
	/// </summary>
	static void Escribir(string campo, string texto) { ((InputField)GameObject.Find(campo).GetComponent(typeof(InputField))).text = texto; }
	static string Texto(string objeto) { return ((Text)GameObject.Find(objeto).GetComponent(typeof(Text))).text; }
	/// <summary>
	/// Visibility here means only that Find returns the object.
	/// </summary>
	static bool Visible(string objeto) { return GameObject.Find(objeto) != null; }
	/// <summary>
	/// "u" plus the first 8 hex digits of a new Guid, for example "u3f9a0c12", so names and
	/// addresses never clash with accounts made by other tests on the same server.
	/// </summary>
	static string Nuevo() { return "u" + Guid.NewGuid().ToString("N").Substring(0, 8); }
	/// <summary>
	/// Reading the account back by name and password gives a Usuario that carries the server's
	/// idUsuario, which later calls need.
	/// </summary>
	static Usuario Cuenta(string nombre) { Servicios.SetUsuario(nombre, "secreto1", nombre + "@x.com"); return Servicios.GetUsuario(nombre, "secreto1"); }
	// a place of its own for each test, far from the others
	static Vector2 Lugar() { Vector2 p = new Vector2(15 + (float)azar.NextDouble() * 10, -105 + (float)azar.NextDouble() * 10); Motor.Gps(p.x, p.y); return p; }
	// Main menu's TacoApp button loads the welcome screen, which goes on to the map
	static void EntrarApp() { Partida.Cargar("Main menu 4G"); Pulsar("TacoApp"); Motor.Esperar(3.5f); }
	/// <summary>
	/// The helper takes latitude before longitude, but SetTaqueria receives them as lon, lat; the
	/// first review uses the given rating and a fixed title and text.
	/// </summary>
	static void Taqueria(Usuario u, string nombre, Local local, double lat, double lon, int calificacion, int taco)
	{
		Assert.True(Servicios.SetTaqueria(u.idUsuario, nombre, "Calle 1", local, lon, lat, new List<int> { taco }, "Titulo", "Texto", calificacion));
	}
	/// <summary>
	/// Names are sorted alphabetically so checks don't depend on the list's own order.
	/// </summary>
	static string[] Filas() { return UnityEngine.Object.FindObjectsOfType(typeof(LlenarTaqueria)).Select(f => ((LlenarTaqueria)f).nombre.text).OrderBy(x => x).ToArray(); }
	// the signed-in reader opens, from the list, the first taqueria at its place
	static InfoTaqueria AbrirTaqueria(Usuario lector)
	{
		// Saving the reader locally makes the app start already signed in as that user.
		Servicios.GuardarUsuarioLocal(lector);
		EntrarApp();
		Hacer(Script<Principal>().BotonEscenaBusquedasLista);
		// One second lets the list fill from the server before a row's button is pressed.
		Motor.Esperar(1);
		Hacer(Script<LlenarTaqueria>().BotonInfoTaqueria);
		Motor.Frames(3);
		return Script<InfoTaqueria>();
	}
	/// <summary>
	/// Setting isOn runs the toggle's handlers, just as a tap on the filter would.
	/// </summary>
	static void Marcar(string objeto) { Hacer(() => ((FiltroTacos)GameObject.Find(objeto).GetComponent(typeof(FiltroTacos))).toggle.isOn = true); }
	/// <summary>
	/// Two frames let the camera screen start. The six frames after the shot let the photo be
	/// stored and the previous screen return, so callers look up that screen's script again
	/// afterwards.
	/// </summary>
	static void TomarFoto() { Motor.Frames(2); Hacer(Script<TomarFoto>().BotonTomarFoto); Motor.Frames(6); }

	[Fact]
	public void SignInFromTheMapBannerKeepsSavesAndShowsTheUser()
	{
		string n = Nuevo();
		Cuenta(n);
		EntrarApp();
		// The banner's login button opens the login screen; two frames let it build before its
		// fields are filled.
		Hacer(() => Script<Principal>().BotonLogin());
		Motor.Frames(2);
		Escribir("username", n);
		Escribir("password", "secreto1");
		Hacer(() => Script<Login>().BotonLogin());
		// Two seconds cover the server's reply and the return to the map.
		Motor.Esperar(2);
		Assert.Equal("mainScreenMap", Application.loadedLevelName);
		Assert.Equal(n, Texto("Principal/nombreUsuarioBanner"));
		Assert.Equal(n + "@x.com", DatosTacoApp.usuario.correo);
		// The user is now in memory, on the banner and in local storage.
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
		// Switching camera makes the shot come from the front camera, which the final pixel check
		// depends on.
		Hacer(Script<TomarFoto>().BotonCambiarCamara);
		TomarFoto();
		// imagenParent shows once the photo is attached to the form.
		Assert.True(Visible("Registrar/imagenParent"));
		Hacer(() => Script<Registrar>().BotonRegistrarCuenta());
		Motor.Frames(3);
		Assert.True(Visible("Registrar/alertaExitosa"));
		Hacer(() => Script<Registrar>().BotonCerrarMensajeExitoso());
		Motor.Frames(3);
		Assert.Equal("mainScreenMap", Application.loadedLevelName);
		Assert.Equal(n, Texto("Principal/nombreUsuarioBanner"));
		// the stored photo is the front camera's frame, its blue left half turned to the top
		Assert.Equal(new Color(0, 0, 1, 1), DatosTacoApp.usuario.imagen.GetPixels().Last());
	}

	[Fact]
	public void TheSavedUserSignsInAtStartAndSigningOutForgetsIt()
	{
		string n = Nuevo();
		// An account stored before entering is what signs the user in on start.
		Servicios.GuardarUsuarioLocal(Cuenta(n));
		EntrarApp();
		Assert.Equal(n, Texto("Principal/nombreUsuarioBanner"));
		Hacer(() => Script<Principal>().BotonLogout());
		Motor.Frames(3);
		// An idUsuario of 0 means no user is signed in.
		Assert.Equal(0, DatosTacoApp.usuario.idUsuario);
		Assert.Null(Servicios.CargarUsuarioLocal());
		Assert.True(Visible("Principal/Login") && !Visible("Principal/Logout"));
	}

	[Fact]
	public void AWrongPasswordShowsTheLoginAlertAndSignsNobodyIn()
	{
		string n = Nuevo();
		Cuenta(n);
		// The login screen is loaded directly, without passing through the menu.
		Cargar("loginScreen");
		Escribir("username", n);
		Escribir("password", "secreto2");
		Hacer(() => Script<Login>().BotonLogin());
		Motor.Esperar(1);
		Assert.True(Visible("Login/alertaLogin"));
		// A refused login stores nothing locally.
		Assert.Null(Servicios.CargarUsuarioLocal());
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
		// The first case upper-cases an existing name with a fresh address and expects the name
		// alert, so names clash regardless of case; the second pairs a fresh name with a taken
		// address.
		foreach (string[] caso in new[] { new[] { n.ToUpper(), Nuevo() + "@x.com", "textoUsername" }, new[] { Nuevo(), n + "@x.com", "textoCorreo" } })
		{
			Escribir("username", caso[0]);
			Escribir("correo", caso[1]);
			// Setting InputField.text runs no handler in this engine, so the three field checks
			// are called before the register button in the same frame.
			Hacer(() => { r.ValidarUsuario(); r.ValidarPassword(); r.ValidarCorreo(); r.BotonRegistrarCuenta(); });
			Motor.Frames(2);
			Assert.True(Visible("Registrar/alertaFallida/" + caso[2]));
			// The failure alert is closed so that the next case's alert is a fresh one.
			Hacer(r.BotonCerrarMensajeFallido);
		}
	}

	[Fact]
	public void RecoveryTellsEmptyAndMalformedFromUnknownAndMailsARegisteredAddress()
	{
		string n = Nuevo();
		Cuenta(n);
		Cargar("loginScreen");
		Login l = Script<Login>();
		// Empty and malformed input both give textoVacio; only a well-formed address that nobody
		// has gives textoNoexiste.
		foreach (string[] caso in new[] { new[] { "", "textoVacio" }, new[] { "no es correo", "textoVacio" }, new[] { Nuevo() + "@x.com", "textoNoexiste" } })
		{
			// The recovery panel is reopened for each case because closing it ends the previous
			// one.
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
	public void AddATaqueriaWithPhotoTacosAndAFirstReviewThenItsRowShows()
	{
		Vector2 p = Lugar();
		Usuario u = Cuenta(Nuevo());
		// already in the area, past the 10 m within which the add opens newTacoPlaceWarning
		Taqueria(u, "Norte", Local.Carro, p.x + 0.002, p.y, 3, 1);
		Taqueria(u, "Oeste", Local.Carro, p.x, p.y - 0.002, 2, 1);
		Servicios.GuardarUsuarioLocal(u);
		EntrarApp();
		// No taqueria lies within 10 m, so the add goes straight to newTacoPlace.
		Hacer(Script<Principal>().BotonAgregar);
		Motor.Frames(3);
		Assert.Equal("newTacoPlace", Application.loadedLevelName);
		RegistrarTaqueria r = Script<RegistrarTaqueria>();
		Escribir("nombre", "El Vilsito");
		Escribir("direccion", "Av Cuauhtemoc 1");
		Escribir("titulo", "Rico");
		Escribir("comentario", "Muy bueno");
		Hacer(r.BotonFiltroPlace);
		// Restaurant is chosen as the place; the row later shows it as Local.Restaurante.
		Hacer(() => r.restaurant.isOn = true);
		Hacer(r.BotonFiltroTacos);
		Marcar("Taco_1");
		// Taco types 1 and 3 are what the new row later lists as "Pastor, Steak".
		Marcar("Taco_3");
		Hacer(r.BotonFoto);
		TomarFoto();
		// The photo screen leaves this scene, so the script is found again instead of reusing the
		// earlier reference.
		r = Script<RegistrarTaqueria>();
		Hacer(r.BotonRadio3);
		// Rating 3 labels the first rating line "Good".
		Assert.Equal("Good", Texto("RegistrarTaqueria/s7_rate1"));
		Hacer(r.BotonOK);
		Assert.True(Visible("RegistrarTaqueria/alertaExitosa"));
		Hacer(r.BotonCerrarMensajeExitoso);
		Motor.Esperar(2);
		// The new taqueria joins the two already there, compared by sorted name.
		Assert.Equal(new[] { "El Vilsito", "Norte", "Oeste" }, Filas());
		LlenarTaqueria fila = UnityEngine.Object.FindObjectsOfType(typeof(LlenarTaqueria)).Cast<LlenarTaqueria>().First(f => f.nombre.text == "El Vilsito");
		Assert.Equal(new[] { "El Vilsito", "Av Cuauhtemoc 1", "Pastor, Steak", "1 reviews" }, new[] { fila.nombre.text, fila.direccion.text, fila.tacos.text, fila.reviews.text });
		Assert.Equal(Local.Restaurante, fila.taqueria.local);
		// The image is fetched into the row's taqueria separately, and only then is it checked.
		Servicios.GetTaqueriaImagen(fila.taqueria);
		Assert.NotNull(fila.taqueria.imagen);
		// the draft is gone: no place filter, and the list still fills after the map and back
		PrincipalLista l = Script<PrincipalLista>();
		Assert.True(Script<AdministradorFiltroTacos>().todos.isOn);
		Assert.Empty(l.miniFiltros.miniFiltros);
		Hacer(l.BotonIrMapa);
		Motor.Esperar(2);
		Hacer(Script<Principal>().BotonEscenaBusquedasLista);
		Motor.Esperar(1);
		Assert.Equal(new[] { "El Vilsito", "Norte", "Oeste" }, Filas());
	}

	[Fact]
	public void AddingWithinTheWarningDistanceListsTheTaqueriasAlreadyThere()
	{
		Vector2 p = Lugar();
		Usuario u = Cuenta(Nuevo());
		// Placing the taqueria exactly at the user's spot puts it within the warning distance.
		Taqueria(u, "Los Cocuyos", Local.Carro, p.x, p.y, 4, 2);
		Servicios.GuardarUsuarioLocal(u);
		EntrarApp();
		Hacer(Script<Principal>().BotonAgregar);
		Motor.Esperar(1);
		// Instead of the form, the warning screen opens and lists what is already there.
		Assert.Equal("newTacoPlaceWarning", Application.loadedLevelName);
		Assert.Equal(new[] { "Los Cocuyos" }, Filas());
	}

	// the name on the popup that a tap on each marker's pin opens
	static string[] Popups()
	{
		// Markers are taken in id order, and each pin is tapped so that its popup exists.
		return UnityEngine.Object.FindObjectsOfType(typeof(PoputMarker)).Cast<PoputMarker>().OrderBy(m => m.id).Select(m =>
		{
			Tocar(GameObject.Find(m.name + "/Imagen" + m.id));
			GameObject nombre = GameObject.Find(m.name + "/poputInfo" + m.id + "/NombreTaqueria");
			// null marks a marker whose popup could not be found.
			return nombre == null ? null : ((TextMesh)nombre.GetComponent(typeof(TextMesh))).text;
		}).ToArray();
	}

	[Fact]
	public void EachMarkerOpensItsOwnTaqueriaAndZoomingOutSearchesAWiderArea()
	{
		Vector2 p = Lugar();
		Usuario u = Cuenta(Nuevo());
		// 0.004 degrees is about 440 m, inside zoom 16's 800 m search.
		Taqueria(u, "Norte", Local.Carro, p.x + 0.004, p.y, 3, 1);
		Taqueria(u, "Oeste", Local.Carro, p.x, p.y - 0.004, 3, 1);
		Taqueria(u, "Lejos", Local.Carro, p.x + 0.012, p.y, 3, 1); // 1.3 km: past zoom 16's 800 m, within zoom 15's 1600 m
		EntrarApp();
		// Lejos is missing at first because it lies beyond the starting zoom's area.
		Assert.Equal(new[] { "Norte", "Oeste" }, Popups());
		// a pinch out: a drag up from where a tap on the screen's centre ended
		Motor.Tocar(240, 400);
		Motor.Frames(2);
		Motor.Arrastrar(240, 400, 240, 300);
		Motor.Esperar(2);
		// Zooming out goes from 16 to 15, and the wider search brings in Lejos.
		Assert.Equal(15, DatosTacoApp.zoom.zoom);
		Assert.Equal(new[] { "Norte", "Oeste", "Lejos" }, Popups());
	}

	[Fact]
	public void AnotherUserReviewsOnceAndTheRatingAndCountChange()
	{
		Vector2 p = Lugar();
		// The first review rates 4; the second, from another user, rates 2, so the average becomes
		// (4 + 2) / 2 = 3 over 2 reviews.
		Taqueria(Cuenta(Nuevo()), "El Torito", Local.Restaurante, p.x, p.y, 4, 1);
		InfoTaqueria i = AbrirTaqueria(Cuenta(Nuevo()));
		// a rating picked and then closed with the pop-up is gone: done asks for one
		Hacer(i.BotonAbrirReview);
		Hacer(i.BotonRadio2);
		Hacer(i.BotonCerrarReview);
		Hacer(i.BotonAbrirReview);
		Escribir("tituloReview", "Normal");
		Escribir("textoReview", "Ni bueno ni malo");
		Hacer(i.BotonDoneReview);
		Assert.True(Visible("InfoTaqueria/mensajeReviewNoRate"));
		Hacer(i.BotonCerrarReviewNoRate);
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
		// On a fresh load the review button stays disabled for a user who has already reviewed.
		Assert.False(Script<InfoTaqueria>().botonReview.interactable);
	}

	[Fact]
	public void AUserReportsATaqueriaOnlyOnce()
	{
		Vector2 p = Lugar();
		Taqueria(Cuenta(Nuevo()), "La Polar", Local.Restaurante, p.x, p.y, 1, 1);
		InfoTaqueria i = AbrirTaqueria(Cuenta(Nuevo()));
		Hacer(i.BotonAbirReporte);
		// Reason 2 is the one picked for the report.
		Hacer(() => i.BotonToogle(2));
		Hacer(i.BotonDoneReportar);
		Assert.True(Visible("InfoTaqueria/mensajeDenunciaExitosa"));
		// The button is disabled right after the report and stays so after the screen loads again.
		Assert.False(i.botonReportar.interactable);
		Cargar("viewTacoPlaceList");
		Assert.False(Script<InfoTaqueria>().botonReportar.interactable);
	}

	[Fact]
	public void ATaqueriaSeenOnTheMapShowsOnlyItsMarkerCentredOnIt()
	{
		EnEspanol(() =>
		{
			Vector2 p = Lugar();
			Usuario u = Cuenta(Nuevo());
			Taqueria(u, "Una", Local.Carro, p.x + 0.002, p.y, 3, 1);
			Taqueria(u, "Otra", Local.Carro, p.x - 0.002, p.y, 3, 1);
			// From the info screen the current taqueria is shown on the map; the nearby Otra must
			// not appear there.
			Hacer(AbrirTaqueria(u).BotonTaqueriaEnMapa);
			Motor.Esperar(1);
			GameObject[] markers = GameObject.FindGameObjectsWithTag("markerTaqueria");
			Assert.Equal(new[] { "Marker" + DatosTacoApp.taqueriaActual.idTaqueria }, markers.Select(m => m.name));
			Vector2 pin = Motor.EnPantalla(markers[0]);
			// The single marker projects to the screen centre, compared after rounding to whole
			// pixels.
			Assert.Equal((Screen.width / 2, Screen.height / 2), (Mathf.RoundToInt(pin.x), Mathf.RoundToInt(pin.y)));
		});
	}

	[Fact]
	public void TheProfileCountsTheUsersReviewsTaqueriasAndReports()
	{
		Vector2 p = Lugar();
		Usuario u = Cuenta(Nuevo());
		Taqueria(u, "Mia", Local.Carro, p.x, p.y, 3, 1);
		// The user's own taqueria and its first review give one upload and one comment.
		Taqueria(Cuenta(Nuevo()), "Ajena", Local.Carro, p.x, p.y, 3, 1);
		Servicios.GuardarUsuarioLocal(u);
		EntrarApp();
		Hacer(Script<Principal>().BotonEscenaBusquedasLista);
		Motor.Esperar(1);
		LlenarTaqueria ajena = UnityEngine.Object.FindObjectsOfType(typeof(LlenarTaqueria)).Cast<LlenarTaqueria>().First(f => f.nombre.text == "Ajena");
		// The report is made straight through Servicios, not through the screen, and counts as the
		// one reported item.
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
		// Turning on cambiarPassword is what the password fields on this screen depend on.
		Hacer(() => e.cambiarPassword.isOn = true);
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
		// The field checks are called by hand because writing text triggers none of them.
		Hacer(() => { e.ValidarOldPassword(); e.ValidarPassword(); e.ValidarCorreo(); e.BotonActualizarCuenta(); });
		Motor.Frames(3);
		Assert.True(Visible("EditarPerfil/alertaExitosa"));
		// Signing in with the new password proves it was saved, and the same call returns the new
		// address and photo.
		Usuario u = Servicios.GetUsuario(n, "nuevo123");
		Assert.Equal(n + "@nuevo.mx", u.correo);
		Assert.NotNull(u.imagen);
		Assert.Equal("nuevo123", Servicios.CargarUsuarioLocal().password);
	}

	[Fact]
	public void ANewPhotoAloneThatTheServerDoesNotSaveShowsTheFailure()
	{
		DatosTacoApp.usuario = Cuenta(Nuevo());
		Cargar("userInfoEdit");
		Hacer(Script<EditarPerfil>().BotonTomarFoto);
		TomarFoto();
		// With the server stopped, the photo-only update must fail. The finally block restarts the
		// server on the same port and data folder, so later tests still have one even if Hacer
		// throws.
		ServidorWeb.Sitio.Detener();
		try { Hacer(Script<EditarPerfil>().BotonActualizarCuenta); }
		finally { ServidorWeb.Sitio.Iniciar(ServidorDePruebas.puerto, ServidorDePruebas.datos); }
		Assert.True(Visible("EditarPerfil/alertaFallida") && !Visible("EditarPerfil/alertaExitosa"));
	}

	[Fact]
	public void ChangingThePasswordNeedsTheOldOne()
	{
		string n = Nuevo();
		// A wrong old password is typed, so the update is refused with the old-password alert.
		EditarPerfil e = NuevoPassword(n, "otra1234");
		Hacer(e.BotonActualizarCuenta);
		Motor.Frames(3);
		Assert.True(Visible("EditarPerfil/alertaFallida/textoOldPassword"));
	}

	[Fact]
	public void SortingTheListByDistanceReordersItsRowsAndNamesTheOrderOnItsButton()
	{
		Vector2 p = Lugar();
		Usuario u = Cuenta(Nuevo());
		Taqueria(u, "Lejos", Local.Carro, p.x + 0.004, p.y, 4, 1);
		// Lejos is rated 4 and Cerca 1, so the Best filter set in the constructor lists Lejos
		// first.
		Taqueria(u, "Cerca", Local.Carro, p.x + 0.001, p.y, 1, 1);
		EntrarApp();
		Hacer(Script<Principal>().BotonEscenaBusquedasLista);
		Motor.Esperar(1);
		PrincipalLista l = Script<PrincipalLista>();
		// Unlike Filas, this reads the rows in the list's own order.
		Func<string[]> filas = () => l.taqueriasCreadas.Select(f => ((LlenarTaqueria)f.GetComponent(typeof(LlenarTaqueria))).nombre.text).ToArray();
		Assert.Equal(new[] { "Lejos", "Cerca" }, filas());
		Hacer(l.BotonAbrirSort);
		Hacer(() => l.near.isOn = true);
		Hacer(l.BotonAplicarSort);
		Motor.Frames(3);
		// Sorting by nearness puts Cerca, about 110 m away, ahead of Lejos at about 440 m.
		Assert.Equal(new[] { "Cerca", "Lejos" }, filas());
		Assert.Equal("Near", Texto("PrincipalLista/s2_btn_sort2"));
	}

	[Fact]
	public void TacoFiltersKeepTheTaqueriasServingThemAndSwitchingThePlaceFilterSwapsItsChip()
	{
		Vector2 p = Lugar();
		Usuario u = Cuenta(Nuevo());
		// Uno and Tres are restaurants serving tacos 2 and 5; Dos is a cart serving taco 2.
		Taqueria(u, "Uno", Local.Restaurante, p.x, p.y, 3, 2);
		Taqueria(u, "Dos", Local.Carro, p.x, p.y, 3, 2);
		Taqueria(u, "Tres", Local.Restaurante, p.x, p.y, 3, 5);
		EntrarApp();
		Hacer(Script<Principal>().BotonEscenaBusquedasLista);
		Motor.Esperar(1);
		Assert.Equal(new[] { "Dos", "Tres", "Uno" }, Filas());
		PrincipalLista l = Script<PrincipalLista>();
		Hacer(l.BotonFiltroTacos);
		Marcar("Taco_2");
		Motor.Frames(5);
		// Taco 2 keeps Dos and Uno and drops Tres.
		Assert.Equal(new[] { "Dos", "Uno" }, Filas());
		Hacer(l.BotonFiltroPlace);
		AdministradorFiltroTacos f = Script<AdministradorFiltroTacos>();
		Hacer(() => f.carro.isOn = true);
		Motor.Frames(5);
		// The cart filter together with taco 2 leaves only Dos.
		Assert.Equal(new[] { "Dos" }, Filas());
		Hacer(() => f.restaurant.isOn = true);
		Motor.Frames(5);
		// Choosing restaurant replaces the cart filter rather than adding to it, leaving only Uno.
		Assert.Equal(new[] { "Uno" }, Filas());
		Assert.Equal(new[] { "MiniFiltro_2", "MiniFiltro_Restaurant" }, l.miniFiltros.miniFiltros.Select(m => m.name).OrderBy(x => x));
		Hacer(((MiniFiltro)GameObject.Find("MiniFiltro_2").GetComponent(typeof(MiniFiltro))).Cerrar);
		Motor.Frames(6);
		// Closing taco 2's chip leaves only the restaurant filter, so Tres comes back.
		Assert.Equal(new[] { "Tres", "Uno" }, Filas());
	}

	[Fact]
	public void ASearchByNameFindsFarTaqueriasAndShowsMetresUnderAKilometreThenKilometres()
	{
		EnEspanol(() =>
		{
			Vector2 p = Lugar();
			string n = Nuevo();
			Usuario u = Cuenta(n);
			// 0.0045 degrees is about 500 m and 0.0225 degrees about 2.5 km, both outside the
			// starting zoom's 800 m area but found because the search is by name.
			Taqueria(u, n + " cerca", Local.Carro, p.x + 0.0045, p.y, 3, 1);
			Taqueria(u, n + " lejos", Local.Carro, p.x + 0.0225, p.y, 3, 1);
			EntrarApp();
			Hacer(Script<Principal>().BotonEscenaBusquedasLista);
			Motor.Esperar(1);
			Escribir("textoBusqueda", n);
			Hacer(Script<PrincipalLista>().BotonBuscar);
			Motor.Esperar(2);
			Dictionary<string, string> d = UnityEngine.Object.FindObjectsOfType(typeof(LlenarTaqueria)).Cast<LlenarTaqueria>().ToDictionary(f => f.nombre.text, f => f.distancia.text);
			// The pattern accepts 490 to 509 m, covering how the distance works out at each random
			// spot.
			Assert.Matches("^(49|50)[0-9] Mts$", d[n + " cerca"]);
			Assert.Equal("2 Km", d[n + " lejos"]);
		});
	}

	[Fact]
	public void OfflineAnAppButtonShowsTheConnectionAlertAndStays()
	{
		EntrarApp();
		// Going offline after entering means the map is already loaded when the button is pressed.
		Motor.Red = NetworkReachability.NotReachable;
		Hacer(Script<Principal>().BotonEscenaBusquedasLista);
		// The button shows the connection alert and does not leave the map.
		Assert.True(Visible("Principal/alertaConexion"));
		Assert.Equal("mainScreenMap", Application.loadedLevelName);
	}

	[Fact]
	public void BackOnTheWelcomeScreenOfflineReturnsToTheMainMenuInLandscape()
	{
		Motor.Red = NetworkReachability.NotReachable;
		Partida.Cargar("Main menu 4G");
		Pulsar("TacoApp");
		Motor.Esperar(1.5f);
		// Back is pressed while the welcome screen is still up, after 1.5 s.
		Motor.Tecla(KeyCode.Escape);
		Motor.Frames(2);
		Assert.Equal("Main menu 4G", Application.loadedLevelName);
		// The main menu restores landscape autorotation and turns portrait off.
		Assert.True(Screen.autorotateToLandscapeLeft && !Screen.autorotateToPortrait);
	}

	[Fact]
	public void BackOnTheMapOffersTheGameAndItsButtonLeavesForTheMainMenuWithoutTheMap()
	{
		EntrarApp();
		Motor.Tecla(KeyCode.Escape);
		Motor.Frames(2);
		// Back on the map opens the game offer instead of leaving.
		Assert.True(Visible("Principal/poputTM"));
		Hacer(Script<Principal>().Ir_TacoMaster);
		Motor.Frames(2);
		Assert.Equal("Main menu 4G", Application.loadedLevelName);
		// The map object does not survive into the main menu.
		Assert.Null(GameObject.Find("Map(Clone)"));
	}
}

// The start program's builders for the taqueria app's scenes and the prefabs its scripts instantiate:
// the persistent MainTacoApp object, the map (Map, tagged GameController), the markers (Resources
// "UsuarioMap"), list rows, review rows, taco toggles and filter chips. Each scene holds its scripts on
// one object named after the main script; every inspector field the scripts read gets an object named
// after the field (a GameObject, inactive unless the scene shows it, with its name as a label; or the
// UI component the field holds); art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static partial class Escenarios
{
	// the localizer's labels that the scripts use (the rest are plain labels and are left out)
	static readonly string[] appTextos = { "s3_label_place1", "s2_btn_sort2", "s7_rate1" };
	// messages that live inside their alert, so they show and hide with it
	static readonly Dictionary<string, string> appDentro = new Dictionary<string, string>
	{
		{ "textoVacio", "alertaRecuperarFallido" }, { "textoNoexiste", "alertaRecuperarFallido" },
		{ "textoUsername", "alertaFallida" }, { "textoUsernameIncorrecto", "alertaFallida" }, { "textoPassword", "alertaFallida" },
		{ "textoPasswordMinimo", "alertaFallida" }, { "textoCorreo", "alertaFallida" }, { "textoCorreoIncorrecto", "alertaFallida" },
		{ "textoOldPassword", "alertaFallida" }, { "textoNewPassword", "alertaFallida" }, { "textoCorreoUsado", "alertaFallida" },
		{ "panelTextoVacio", "alertaFallida" }, { "textoUsernameVacio", "panelTextoVacio" }, { "textoPasswordVacio", "panelTextoVacio" },
		{ "textoCorreoVacio", "panelTextoVacio" }, { "textoOldPasswordVacio", "panelTextoVacio" }, { "textoNewPasswordVacio", "panelTextoVacio" },
		{ "textoReviewCadenaVacia", "mensajeReviewFallido" }, { "textoReviewErrorServidor", "mensajeReviewFallido" },
		{ "textoDenunciaVacia", "mensajeDenunciaFallida" }, { "textoDenunciaErrorServidor", "mensajeDenunciaFallida" },
		{ "best", "popupSort" }, { "near", "popupSort" }, { "latest", "popupSort" }, { "comments", "popupSort" },
		{ "textoVacioNombre", "alertaDatos" }, { "textoVacioPlace", "alertaDatos" }, { "textoVacioTacos", "alertaDatos" }, { "textoVacioComentario", "alertaDatos" },
	};
	static GameObject appTacoApp, appMapa, appMarcador, appFila, appNoFila, appResena, appTaco, appMini;

	static partial void RegistrarApp(Dictionary<string, Action> d)
	{
		d["welcomeScreen"] = AppBienvenida;
		d["mainScreenMap"] = AppPrincipal;
		d["mainScreenList"] = AppLista;
		d["loginScreen"] = () => AppEscena<Login>();
		d["userRegister"] = () => AppEscena<Registrar>();
		d["newSnapScreen"] = AppFoto;
		d["viewTacoPlaceList"] = AppTaqueria;
		d["viewTacoPlaceMap"] = () => { AppCamara(); AppEscena<TaqueriaMapa>(); };
		d["newTacoPlaceWarning"] = AppCercanas;
		d["newTacoPlace"] = AppNuevaTaqueria;
		d["userProfileView"] = () => AppEscena<Perfil>();
		d["userInfoEdit"] = () => { EditarPerfil e = AppEscena<EditarPerfil>(typeof(CargarFoto)); AppAlCambiar(e.cambiarPassword, e, "BotonCambiarPassword"); };
		Func<string, Type, UnityEngine.Object> otro = Motor.CargarRecurso;
		Motor.CargarRecurso = (ruta, tipo) => ruta == "UsuarioMap" ? AppMarcador() : otro != null ? otro(ruta, tipo) : null;
	}

	// A scene object holding the script T (and the others given), wired
	static T AppEscena<T>(params Type[] otros) where T : Component
	{
		GameObject raiz = new GameObject(typeof(T).Name);
		T c = (T)raiz.AddComponent(typeof(T));
		foreach (Type o in otros) raiz.AddComponent(o);
		AppArmar(raiz);
		return c;
	}

	// Gives each empty inspector field of the object's scripts its object, named after the field
	static void AppArmar(GameObject raiz, params string[] activos)
	{
		foreach (Component c in raiz.componentes.ToArray())
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				object v;
				if (f.GetValue(c) != null || (c.GetType().Name.StartsWith("T_") && !appTextos.Contains(f.Name))) continue;
				if (t == typeof(Sprite)) v = AppSprite(f.Name);
				else if (t == typeof(Texture2D)) v = new Texture2D(1, 1) { name = f.Name };
				else if (t == typeof(GameObject))
				{
					GameObject go = AppHijo(appDentro.ContainsKey(f.Name) ? AppDentro(raiz, f.Name) : raiz, f.Name);
					if (go.GetComponent(typeof(Text)) == null) ((Text)go.AddComponent(typeof(Text))).text = f.Name;
					go.SetActive(activos.Contains(f.Name));
					v = go;
				}
				else if (t == typeof(TextMesh) || t.Namespace == "UnityEngine.UI") v = AppComp(AppHijo(raiz, f.Name), t);
				else continue;
				f.SetValue(c, v);
			}
	}

	static GameObject AppHijo(GameObject padre, string nombre)
	{
		Transform t = padre.transform.Find(nombre);
		if (t != null) return t.gameObject;
		GameObject go = new GameObject(nombre);
		go.transform.parent = padre.transform;
		return go;
	}

	static GameObject AppDentro(GameObject raiz, string nombre)
	{
		string padre = appDentro[nombre];
		return AppHijo(appDentro.ContainsKey(padre) ? AppDentro(raiz, padre) : raiz, padre);
	}

	static Component AppComp(GameObject go, Type t) { return go.GetComponent(t) ?? go.AddComponent(t); }

	// a list's container: a RectTransform the scripts size
	static GameObject AppContenedor(GameObject padre, string nombre)
	{
		GameObject go = AppHijo(padre, nombre);
		go.AddComponent(typeof(RectTransform));
		return go;
	}

	// the handler the scene wires to a toggle, which runs whenever its value changes
	static void AppAlCambiar(Toggle t, Component c, string metodo) { t.onValueChanged.AgregarPersistente(c, metodo); }

	static Sprite AppSprite(string nombre) { return Sprite.Create(new Texture2D(1, 1) { name = nombre }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)); }

	static void AppCamara() { new GameObject("Main Camera").AddComponent(typeof(Camera)).tag = "MainCamera"; }

	static GameObject AppPrefab(ref GameObject p, string nombre, Action<GameObject> armar)
	{
		if (p == null) { p = Motor.Prefab(nombre); armar(p); }
		return p;
	}

	// A prefab holding script T, wired like a scene object
	static GameObject AppPrefabDe<T>(ref GameObject p, string nombre) where T : Component
	{
		return AppPrefab(ref p, nombre, go => { go.AddComponent(typeof(T)); AppArmar(go); });
	}

	static GameObject AppFila() { return AppPrefabDe<LlenarTaqueria>(ref appFila, "Taqueria"); }

	// The taco toggles (panelFiltroTacos), the place toggles (panelFiltroPlace) and the chip strip
	static AdministradorFiltroTacos AppFiltros(GameObject raiz, bool minis)
	{
		AdministradorFiltroTacos f = (AdministradorFiltroTacos)raiz.AddComponent(typeof(AdministradorFiltroTacos));
		f.parent = AppContenedor(AppHijo(raiz, "panelFiltroTacos"), "tacos");
		f.prefabTaco = AppPrefab(ref appTaco, "Taco", p => { FiltroTacos ft = (FiltroTacos)p.AddComponent(typeof(FiltroTacos)); ft.main = p; AppArmar(p); AppAlCambiar(ft.toggle, ft, "CambiarEstado"); });
		GameObject lugares = AppHijo(raiz, "panelFiltroPlace");
		f.carro = (Toggle)AppComp(AppHijo(lugares, "carro"), typeof(Toggle));
		f.restaurant = (Toggle)AppComp(AppHijo(lugares, "restaurant"), typeof(Toggle));
		f.todos = (Toggle)AppComp(AppHijo(lugares, "todos"), typeof(Toggle));
		if (minis)
		{
			f.todos.isOn = true;
			AdministradorMiniFiltro m = (AdministradorMiniFiltro)raiz.AddComponent(typeof(AdministradorMiniFiltro));
			m.filtroTacos = f;
			m.parentMiniFiltro = AppContenedor(raiz, "minis");
			m.prefabMiniFiltro = AppPrefab(ref appMini, "MiniFiltro", p => { ((MiniFiltro)p.AddComponent(typeof(MiniFiltro))).main = p; AppArmar(p); });
		}
		AppAlCambiar(f.carro, f, "ToggleCarro");
		AppAlCambiar(f.restaurant, f, "ToggleRestaurant");
		AppAlCambiar(f.todos, f, "ToggleTodos");
		return f;
	}

	static void AppBienvenida()
	{
		GameObject raiz = new GameObject("MainTacoApp");
		MainTacoApp m = (MainTacoApp)raiz.AddComponent(typeof(MainTacoApp));
		m.mainTacoApp = AppPrefab(ref appTacoApp, "MainTacoApp", p => { p.AddComponent(typeof(NewHere)).tag = "MainTacoApp"; });
		AppArmar(raiz);
		Bienvenida b = AppEscena<Bienvenida>(typeof(IrTacoWorld));
		b.cambiarEscena = 2f;
		b.image.sprite = AppSprite("image");
	}

	// Principal comes first: its Awake shows the persistent object again before Mapa looks for it
	static void AppPrincipal()
	{
		AppCamara();
		GameObject raiz = new GameObject("Principal");
		Principal pr = (Principal)raiz.AddComponent(typeof(Principal));
		AppFiltros(raiz, true);
		pr.miniFiltros = (AdministradorMiniFiltro)raiz.GetComponent(typeof(AdministradorMiniFiltro));
		AppArmar(raiz);
		Mapa mapa = (Mapa)new GameObject("Mapa").AddComponent(typeof(Mapa));
		mapa.map = AppPrefab(ref appMapa, "Map", p =>
		{
			VistaMapa v = (VistaMapa)p.AddComponent(typeof(VistaMapa));
			v.tag = "GameController";
			v.centro = (TextMesh)AppHijo(p, "Centro").AddComponent(typeof(TextMesh));
			AppHijo(p, "Markers").AddComponent(typeof(LlenarMarkersMapa));
		});
		new GameObject("BotonNuevaTaqueria").AddComponent(typeof(BotonNuevaTaqueria));
	}

	static void AppLista()
	{
		GameObject raiz = new GameObject("PrincipalLista");
		PrincipalLista pl = (PrincipalLista)raiz.AddComponent(typeof(PrincipalLista));
		raiz.AddComponent(typeof(T_viewTacoPlaceList));
		AppFiltros(raiz, true);
		pl.miniFiltros = (AdministradorMiniFiltro)raiz.GetComponent(typeof(AdministradorMiniFiltro));
		pl.parentTaqueria = AppContenedor(raiz, "parentTaqueria");
		pl.prefabTaqueria = AppFila();
		pl.prefabNoTaqueria = AppPrefabDe<LlenarNoTaqueria>(ref appNoFila, "NoTaqueria");
		AppArmar(raiz);
		AppAlCambiar(pl.best, pl, "TogleBest");
		AppAlCambiar(pl.near, pl, "TogleNear");
		AppAlCambiar(pl.latest, pl, "TogleLatest");
		AppAlCambiar(pl.comments, pl, "TogleComments");
	}

	static void AppFoto()
	{
		GameObject raiz = new GameObject("TomarFoto");
		TomarFoto t = (TomarFoto)raiz.AddComponent(typeof(TomarFoto));
		t.planoFoto = AppHijo(raiz, "planoFoto");
		t.planoFoto.AddComponent(typeof(MeshRenderer));
		AppArmar(raiz);
	}

	static void AppTaqueria()
	{
		GameObject raiz = new GameObject("InfoTaqueria");
		InfoTaqueria i = (InfoTaqueria)raiz.AddComponent(typeof(InfoTaqueria));
		raiz.AddComponent(typeof(T_viewTacoPlaceList));
		i.parent = AppContenedor(raiz, "parent");
		i.prefab = AppPrefabDe<LlenarComentario>(ref appResena, "Comentario");
		AppArmar(raiz);
	}

	static void AppCercanas()
	{
		GameObject raiz = new GameObject("Cercanas");
		Cercanas c = (Cercanas)raiz.AddComponent(typeof(Cercanas));
		c.parent = AppContenedor(raiz, "parent");
		c.prefab = AppFila();
		AppArmar(raiz);
	}

	static void AppNuevaTaqueria()
	{
		AppCamara();
		GameObject raiz = new GameObject("RegistrarTaqueria");
		RegistrarTaqueria r = (RegistrarTaqueria)raiz.AddComponent(typeof(RegistrarTaqueria));
		raiz.AddComponent(typeof(T_viewTacoPlaceList));
		raiz.AddComponent(typeof(CargarFoto));
		raiz.AddComponent(typeof(CargarScreenShot));
		r.llenar = AppFiltros(raiz, false);
		r.restaurant = r.llenar.restaurant;
		r.carrito = r.llenar.carro;
		r.todos = r.llenar.todos;
		AppArmar(raiz);
	}

	// The marker that LlenarMarkersMapa loads from Resources: its popup and its image with the pepper
	static GameObject AppMarcador()
	{
		return AppPrefab(ref appMarcador, "UsuarioMap", p =>
		{
			PoputMarker pm = (PoputMarker)p.AddComponent(typeof(PoputMarker));
			p.transform.tag = "markerTaqueria";
			pm.poputInfo = AppHijo(p, "poputInfo");
			foreach (string n in new[] { "NombreTaqueria", "Direccion", "Num_Reviews", "Calificacion" }) AppHijo(pm.poputInfo, n).AddComponent(typeof(TextMesh));
			pm.txtCalif = (TextMesh)pm.poputInfo.transform.Find("Calificacion").GetComponent(typeof(TextMesh));
			for (int i = 1; i <= 4; i++) AppHijo(pm.poputInfo, "GUI_E" + i).AddComponent(typeof(MeshRenderer));
			GameObject imagen = AppHijo(p, "Imagen");
			imagen.AddComponent(typeof(MeshRenderer));
			imagen.AddComponent(typeof(Collider));
			imagen.AddComponent(typeof(MostrarOcultarPoput));
			AppHijo(imagen, "Chile").AddComponent(typeof(MeshRenderer));
			pm.sizeNombreTaqueria = 20;
		});
	}
}

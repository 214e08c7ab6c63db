/// <summary>
/// Escenas de TacoApp que carga AdministradorEscenas.CargarEscena.
/// </summary>
public enum Escenas {
	Login,
	RegistrarCuenta,
	TomarFoto,
	Welcome,
	Principal,
	BusquedasLista,
	Taqueria,
	TaqueriasCercanas,
	RegistrarTaqueria,
	Perfil,
	EditarPerfil,
	escenaTaqueriaMapa
}

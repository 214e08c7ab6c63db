// AdministradorEscenas' back stack with LoadLevel.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AdministradorEscenasTests : IDisposable
{
	List<string> cargadas = new List<string>();

	/// <summary>
	/// Every scene that gets built is recorded in cargadas, and the back stack is emptied, so each
	/// test sees only its own loads.
	/// </summary>
	public AdministradorEscenasTests() { Motor.Reiniciar(); Motor.ConstruirEscena = cargadas.Add; AdministradorEscenas.Reset(); }
	public void Dispose() { Motor.Reiniciar(); }

	/// <summary>
	/// LoadLevel only records the request, so the Frame that follows is what performs the load.
	/// </summary>
	static void Cargar(string escena) { Application.LoadLevel(escena); Motor.Frame(); }

	[Fact]
	public void BackReturnsToTheSavedScenesThenToTheListAndNeverReloadsTheCurrentOne()
	{
		Cargar(AdministradorEscenas.escenaPrincipal);
		AdministradorEscenas.GuardarEscena();
		Cargar(AdministradorEscenas.escenaPerfil);
		AdministradorEscenas.GuardarEscena();
		Cargar(AdministradorEscenas.escenaEditarPerfil);
		// Back from userInfoEdit, which was never saved, lands on the last saved scene,
		// userProfileView.
		AdministradorEscenas.CargarEscenaAtras(); Motor.Frame();
		AdministradorEscenas.CargarEscenaAtras(); Motor.Frame();
		Assert.Equal(AdministradorEscenas.escenaPrincipal, Application.loadedLevelName);
		AdministradorEscenas.CargarEscenaAtras(); Motor.Frame();
		Assert.Equal(AdministradorEscenas.escenaBusquedasLista, Application.loadedLevelName);
		AdministradorEscenas.GuardarEscena();
		AdministradorEscenas.CargarEscenaAtras(); Motor.Frame();
		// The last back starts from the list, which was itself just saved, so it loads nothing and
		// the record ends with the list.
		Assert.Equal(new[] { "mainScreenMap", "userProfileView", "userInfoEdit", "userProfileView", "mainScreenMap", "mainScreenList" }, cargadas);
	}
}

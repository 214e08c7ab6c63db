// The start through the loader to the main menu, and the menu's rules: the first-game lock, the
// unlock-all purchase and the exit message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the menu scenes and reads the buttons from the last GUI frame drawn. Motor.Salir is
/// replaced so that a quit request only sets a flag.
/// </summary>
public class MenuTests : Partida
{
	bool salio;

	/// <summary>
	/// xUnit creates a new instance for each test, so the flag starts false every time, and
	/// quitting never ends the test process.
	/// </summary>
	public MenuTests() { Motor.Salir = () => salio = true; }

	/// <summary>
	/// Returns the first button drawn in the last GUI frame with that style, or null if none was
	/// drawn.
	/// </summary>
	static Dibujo Boton(string estilo) { return Motor.UltimoGUI.FirstOrDefault(d => d.estilo == estilo); }

	[Fact]
	public void TheLoaderGoesOnToTheMainMenuWhichDrawsItsButtons()
	{
		Cargar("Loader");
		Motor.Esperar(2);
		Assert.Equal("Main menu 4G", Application.loadedLevelName);
		foreach (string b in new[] { "careerButton", "optionsButton", "achievementsButton", "leaderboardsButton", "TacoApp", "timeAttackButton", "arcadeButton", "loginENG" })
			Assert.NotNull(Boton(b));
	}

	[Fact]
	public void TimeAttackAndArcadeStayDisabledUntilTheFirstGameIsPlayed()
	{
		GameSettings.ResetAll();
		Cargar("Main menu 4G");
		// After a reset, only the career button is enabled. Clearing IsFirsGame enables the other
		// two once the next frame redraws.
		Assert.True(Boton("careerButton").habilitado);
		Assert.False(Boton("timeAttackButton").habilitado);
		Assert.False(Boton("arcadeButton").habilitado);
		GameSettings.IsFirsGame = false;
		Motor.Frame();
		Assert.True(Boton("timeAttackButton").habilitado);
		Assert.True(Boton("arcadeButton").habilitado);
	}

	[Fact]
	public void BackShowsTheExitMessageItsBackButtonHidesItAndOkQuits()
	{
		Cargar("Main menu 4G");
		// The message needs about 1.2 seconds to appear and about 0.6 seconds to go, after which
		// its back button is no longer drawn.
		Motor.Tecla(KeyCode.Escape);
		Motor.Esperar(1.2f);
		Assert.NotNull(GameObject.Find("ExitMessage(Clone)"));
		Pulsar("backButton");
		Motor.Esperar(0.6f);
		Assert.Null(GameObject.Find("ExitMessage(Clone)"));
		Assert.Null(Boton("backButton"));
		Motor.Tecla(KeyCode.Escape);
		Motor.Esperar(1.2f);
		// Showing the message again does not quit. Only its ok button sets the flag.
		Assert.False(salio);
		Pulsar("okButton");
		Assert.True(salio);
	}

	[Fact]
	public void TheSurveysGoAndTheSponsorBannersCloseGoOnToTheMainMenu()
	{
		// Each pair is a scene and the button that leaves it for the main menu.
		foreach (string[] pantalla in new[] { new[] { "Encuesta", "goButton" }, new[] { "SybeFenMenu", "close" } })
		{
			Cargar(pantalla[0]);
			Pulsar(pantalla[1]);
			Motor.Frame();
			Assert.Equal("Main menu 4G", Application.loadedLevelName);
		}
	}

	[Fact]
	public void FacebookSignsInAndTheNextVisitOffersToSignOut()
	{
		// Signing in on one visit makes the next visit offer a sign-out. Signing out ends the
		// session, and the login button returns.
		Cargar("Main menu 4G");
		Motor.Esperar(1);
		Pulsar("loginENG");
		Cargar("Main menu 4G");
		Motor.Esperar(1);
		Pulsar("logoutENG");
		Assert.False(FacebookAndroid.isSessionValid());
		Cargar("Main menu 4G");
		Motor.Esperar(1);
		Assert.NotNull(Boton("loginENG"));
	}

	[Fact]
	public void TheOptionsTurnTheSoundsOffAndBackReturnsToTheMenu()
	{
		Cargar("Main menu 4G");
		Motor.Esperar(1);
		Pulsar("optionsButton");
		Motor.Esperar(2);
		Assert.Equal("Options 4G", Application.loadedLevelName);
		// Pressing each On button turns that sound off and swaps in its Off button.
		Pulsar("soundFXOn");
		Pulsar("soundAmbientOn");
		Assert.False(GameSettings.IsSoundFX);
		Assert.False(GameSettings.IsSoundAmbient);
		Assert.NotNull(Boton("soundFXOff"));
		Motor.Tecla(KeyCode.Escape);
		Motor.Frames(2);
		Assert.Equal("Main menu 4G", Application.loadedLevelName);
	}
}

// The start through the loader to the main menu, and the menu's rules: the first-game lock, the
// unlock-all purchase and the exit message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : Partida
{
	bool salio;

	public MenuTests() { Motor.Salir = () => salio = true; }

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
		Assert.True(Boton("careerButton").habilitado);
		Assert.False(Boton("timeAttackButton").habilitado);
		Assert.False(Boton("arcadeButton").habilitado);
		GameSettings.IsFirsGame = false;
		Motor.Frame();
		Assert.True(Boton("timeAttackButton").habilitado);
		Assert.True(Boton("arcadeButton").habilitado);
	}

	[Fact]
	public void SeasonsStayLockedUnpaidAndUnlockOnceThePurchaseExists()
	{
		Cargar("Main menu 4G");
		Assert.Equal(0, GameSettings.GetUnlokedCarrerTypeMode());
		Assert.Equal(0, GameSettings.PurchasedUnlockAll);
		GoogleIAB.AgregarCompraDePrueba();
		Motor.Frames(2);
		Assert.Equal(3, GameSettings.GetUnlokedCarrerTypeMode());
		Assert.Equal(2, GameSettings.PurchasedUnlockAll);
	}

	[Fact]
	public void BackShowsTheExitMessageItsBackButtonHidesItAndOkQuits()
	{
		Cargar("Main menu 4G");
		Motor.Tecla(KeyCode.Escape);
		Motor.Esperar(1.2f);
		Assert.NotNull(GameObject.Find("ExitMessage(Clone)"));
		Pulsar("backButton");
		Motor.Esperar(0.6f);
		Assert.Null(GameObject.Find("ExitMessage(Clone)"));
		Assert.Null(Boton("backButton"));
		Motor.Tecla(KeyCode.Escape);
		Motor.Esperar(1.2f);
		Assert.False(salio);
		Pulsar("okButton");
		Assert.True(salio);
	}
}

// GameSettings' rules for bests, medals, times and unlocks over PlayerPrefs, and the scene it names next.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test writes through GameSettings' static setters and reads the result back. The asserts pin
/// down how a setter treats a worse result, a negative value, zero, or a change of level.
/// </summary>
public class GameSettingsTests : Partida
{
	[Fact]
	public void AnEmptyNextSceneNamesTheSceneLoaded()
	{
		// A frame runs after the load before the empty name is assigned, and the empty assignment
		// is expected to read back as the scene now loaded.
		Application.LoadLevel("Gracias");
		Motor.Frame();
		GameSettings.LoadedLevel = "";
		Assert.Equal("Gracias", GameSettings.LoadedLevel);
	}

	[Fact]
	public void BestsOnlyRisePerLevelWhileTheAuxKeyHoldsTheLastRun()
	{
		// Worked example: 120 and then 80 leave the best at 120, while the Aux key records 80 from
		// the last run. The -3 orders read back as 0.
		GameSettings.ScoreArcade = 120;
		GameSettings.ScoreArcade = 80;
		GameSettings.OrdersArcade = -3;
		Assert.Equal(120, GameSettings.ScoreArcade);
		Assert.Equal(80, GameSettings.ScoreArcadeAux);
		Assert.Equal(0, GameSettings.OrdersArcade);
		// Career bests are kept per level, so the 50 stored on level 3 is not visible from level
		// 4, which reads 0.
		GameSettings.CurrentCareerLevel = 3;
		GameSettings.ScoreCareer = 50;
		GameSettings.CurrentCareerLevel = 4;
		Assert.Equal(0, GameSettings.ScoreCareer);
		// Level 0 reads back as 1, so the current level is expected never to drop below 1.
		GameSettings.CurrentCareerLevel = 0;
		Assert.Equal(1, GameSettings.CurrentCareerLevel);
	}

	[Fact]
	public void SmallerMedalsWinZeroMeansNoneAndNegativesAreStoredAsZero()
	{
		// For medals, a lower number is better. Storing 3, then 1, then 2 keeps 1 as the best and
		// 2 as the last run.
		GameSettings.CurrentCareerZombieLevel = 2;
		GameSettings.MedalCareerZombie = 3;
		GameSettings.MedalCareerZombie = 1;
		GameSettings.MedalCareerZombie = 2;
		Assert.Equal(1, GameSettings.MedalCareerZombie);
		Assert.Equal(2, GameSettings.MedalCareerZombieAux);
		GameSettings.CurrentCareerZombieLevel = 5;
		// On a fresh level, -4 is stored as 0. Zero counts as no medal, so the 3 that follows
		// replaces it even though 3 is the larger number.
		GameSettings.MedalCareerZombie = -4;
		Assert.Equal(0, GameSettings.MedalCareerZombie);
		GameSettings.MedalCareerZombie = 3;
		Assert.Equal(3, GameSettings.MedalCareerZombie);
	}

	[Fact]
	public void ShorterTimesWinAndShowAsMinutesSecondsMilliseconds()
	{
		GameSettings.CurrentCareerLevel = 1;
		// 42.5 and then 50 keep 42.5 as the best with 50 as the last run, and the later 30 beats
		// the best.
		GameSettings.GameTimeCareer = 42.5f;
		GameSettings.GameTimeCareer = 50f;
		Assert.Equal(42.5f, GameSettings.GameTimeCareer);
		Assert.Equal(50f, GameSettings.GameTimeCareerAux);
		GameSettings.GameTimeCareer = 30f;
		Assert.Equal(30f, GameSettings.GameTimeCareer);
		// 3725.5 seconds is 62 minutes, 5 seconds and 500 ms. The string shows 02, so the minutes
		// wrap within the hour and the milliseconds take three digits.
		Assert.Equal("02:05:500", GameSettings.GameTimeString(3725.5f));
	}

	[Fact]
	public void LevelsAndSeasonsUnlockOneStepAtATimeUntilResetAll()
	{
		GameSettings.ResetAll();
		Assert.True(GameSettings.IsFirsGame);
		GameSettings.IsFirsGame = false;
		Assert.False(GameSettings.IsFirsGame);
		GameSettings.CurrentCareerLevel = 1;
		// Calling the setter twice from level 1 still leaves 2. The unlock follows the current
		// level plus one, not the number of calls.
		GameSettings.SetUnlokedCarrerLevel();
		GameSettings.SetUnlokedCarrerLevel();
		Assert.Equal(2, GameSettings.GetUnlokedCarrerLevel());
		// With level 20 current and 20 already unlocked, the Septiembre unlock stays at 20 instead
		// of moving to 21.
		GameSettings.CurrentCareerSeptiembreLevel = 20;
		PlayerPrefs.SetInt("UnlokedCarrerSeptiembreLevel", 20);
		GameSettings.SetUnlokedCarrerSeptiembreLevel();
		Assert.Equal(20, GameSettings.GetUnlokedCarrerSeptiembreLevel());
		// Zombie before Septiembre leaves the mode at 0, and Septiembre then Zombie reaches 2, so
		// the seasons open only in order.
		GameSettings.SetUnlokedCarrerTypeModeZombie();
		Assert.Equal(0, GameSettings.GetUnlokedCarrerTypeMode());
		GameSettings.SetUnlokedCarrerTypeModeSeptiembre();
		GameSettings.SetUnlokedCarrerTypeModeZombie();
		Assert.Equal(2, GameSettings.GetUnlokedCarrerTypeMode());
		GameSettings.ResetAll();
		Assert.True(GameSettings.IsFirsGame);
		Assert.Equal(0, GameSettings.GetUnlokedCarrerLevel());
	}
}

/*
 * Runs the game through its Engine and Game test hooks, then checks the loaded menu scene, the log
 * and the error list, and a session counter that counts calls from one.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartSceneLoadsTheMenuAndSurvives()
	{
		Game.f_Start();
		Assert.Equal("MainMenu", Engine.m_activeScene);
		Assert.Contains("scene: MainMenu", Engine.ml_log);
		Assert.NotNull(Game.f_Find("StartManager"));
		Assert.NotNull(Game.f_Find("Menu"));
		Assert.Empty(Engine.ml_errors);
	}

	[Fact]
	public void SessionCounterStartsAtOneThenCountsUp()
	{
		Engine.f_Output = line => { };
		// New prefs come first, so the expected value of 1 after the first call does not depend on
		// keys that other tests stored.
		Game.f_NewPrefs();
		C_RateUs.f_setStartRate();
		Assert.Equal(1, C_RateUs.f_GetKey(C_RateUs.k_Rate));
		C_RateUs.f_setStartRate();
		Assert.Equal(2, C_RateUs.f_GetKey(C_RateUs.k_Rate));
	}
}

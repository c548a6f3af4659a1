/*
 * Drives the main menu through Host and checks the result in Engine's log, the scene objects and
 * PlayerPrefs. Each test starts a fresh player with Game.f_Start, or with f_StartWith when prefs
 * must exist before the menu loads. It then taps or sends messages to named objects, waits
 * simulated seconds with Host.f_Wait, and reads state back through the f_Go helpers. Most checks
 * count exact log lines with Game.f_Count, or compare positions, scales and collider states at
 * fixed times after an action.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu jobs: menu start, language, play, buttons, rate prompt, quit, mascot, pause, edges, C_playMove.</summary>
public class MenuTests
{
	/// <summary>An object of the scene by name, active or not.</summary>
	static GameObject f_Go(string name) { return Engine.f_Objects().First(o => o.name == name); }
	/// <summary>
	/// These helpers all go through f_Go, which takes the first object with the name, so inactive
	/// objects are found too. A name that is absent makes First throw rather than return null.
	/// </summary>
	static Vector3 f_Pos(string name) { return f_Go(name).transform.position; }
	static string f_Sprite(string name) { return f_Go(name).GetComponent<SpriteRenderer>().sprite.name; }
	/// <summary>
	/// Whether a BoxCollider is enabled is how these tests tell whether an object takes taps.
	/// </summary>
	static bool f_Coll(string name) { return f_Go(name).GetComponent<BoxCollider>().enabled; }
	/// <summary>
	/// The positions of these eight flag names agree with the saved lang values the tests check: 0
	/// shows RUS, 2 GER and 7 PORTO.
	/// </summary>
	static readonly string[] ml_flags = { "RUS", "ENG", "GER", "ROM", "ISP", "ITAL", "SWED", "PORTO" };

	/// <summary>Starts with these prefs stored beforehand, as after earlier sessions.</summary>
	static string f_StartWith(params (string, int)[] prefs)
	{
		// The prefs are written into the new folder before the start, so the menu reads them when
		// it loads. Passing dir to f_Start keeps that folder instead of making another.
		string dir = Game.f_NewPrefs();
		foreach (var p in prefs) PlayerPrefs.SetInt(p.Item1, p.Item2);
		Game.f_Start(dir);
		return dir;
	}

	/// <summary>
	/// A lang of -1 means nothing is saved, so the default ENG flag is expected. RateUs and admob
	/// read 1 afterwards with nothing stored before, so the start itself counts this session.
	/// </summary>
	[Theory]
	[InlineData(-1, "flag_ENG")]
	[InlineData(0, "flag_RUS")]
	[InlineData(7, "flag_PORTO")]
	public void MenuStartHidesTheBannerCountsTheSessionAndShowsTheSavedElseDefaultFlag(int lang, string flag)
	{
		if (lang < 0) Game.f_Start(); else f_StartWith(("lang", lang));
		Assert.Equal(1, Game.f_Count("ads: small banner hidden"));
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Assert.Equal(1, PlayerPrefs.GetInt("admob"));
		Assert.Equal(flag, f_Sprite("ActivLang"));
		// The static checkFlag must agree with the sprite shown, so the menu sets both.
		Assert.Equal(flag, "flag_" + c_StartManu.checkFlag);
		Assert.Empty(Engine.ml_errors);
	}

	[Fact]
	public void LanguagePanelsOpenAFlagChoosesSavesAndClosesEscapeClosesAndTheChoiceHoldsAfterARestart()
	{
		// One prefs folder serves both starts, so the saved language outlives the restart at the
		// end.
		string dir = Game.f_NewPrefs();
		Game.f_Start(dir);
		Host.f_Tap("ActivLang");
		Host.f_Wait(0.1f);
		// Right after the tap the flags still ignore taps while the panels slide in. After a
		// second the panels sit at x 0 and the flags take taps, while ActivLang stops taking them.
		Assert.All(ml_flags, f => Assert.False(f_Coll(f)));
		Host.f_Wait(1);
		Assert.Equal(0, f_Pos("LangLeft").x);
		Assert.Equal(0, f_Pos("LangRight").x);
		Assert.True(f_Go("LangMgla").GetComponent<SpriteRenderer>().color.a >= 0.3f);
		Assert.All(ml_flags, f => Assert.True(f_Coll(f)));
		Assert.False(f_Coll("ActivLang"));

		Host.f_Tap("GER");
		Host.f_Wait(1);
		Assert.Equal("flag_GER", f_Sprite("ActivLang"));
		// GER is saved as 2, its position in ml_flags.
		Assert.Equal(2, PlayerPrefs.GetInt("lang"));
		// Closed means either panel has slid at least 2.7 off the centre.
		Assert.True(f_Pos("LangLeft").x <= -2.7f || f_Pos("LangRight").x >= 2.7f);
		Assert.All(ml_flags, f => Assert.False(f_Coll(f)));
		Assert.True(f_Coll("ActivLang"));

		// Escape closes them, open or still sliding in
		foreach (float open in new[] { 1f, 0.1f })
		{
			// This runs once with the panels fully open after 1 s and once mid-slide after 0.1 s.
			// Both runs must end closed, with ActivLang tappable again.
			Host.f_Tap("ActivLang");
			Host.f_Wait(open);
			Host.f_Key("Escape");
			Host.f_Wait(1);
			Assert.True(f_Pos("LangLeft").x <= -2.7f || f_Pos("LangRight").x >= 2.7f);
			Assert.True(f_Coll("ActivLang"));
		}
		Assert.Equal("flag_GER", f_Sprite("ActivLang"));

		// checkFlag is set to another language before the restart, so a GER read back can only
		// come from the saved pref.
		c_StartManu.checkFlag = C_EnumsLang.LangFlag.RUS;
		Game.f_Start(dir);
		Assert.Equal("flag_GER", f_Sprite("ActivLang"));
		Assert.Equal(C_EnumsLang.LangFlag.GER, c_StartManu.checkFlag);
		Assert.Empty(Engine.ml_errors);
	}

	[Fact]
	public void PlayAnimatesThenShowsTheGameButtonsThenPromptsEachInTurnRoundAndRound()
	{
		Game.f_Start();
		Host.f_Tap("Play");
		// The play sound is logged in the tap's own frame, before any wait.
		Assert.Equal(1, Game.f_Count("audio: Menu: play"));
		Host.f_Wait(0.25f);
		// At 0.25 s the button shows its second frame; by 0.65 s it is hidden and the three game
		// buttons are active.
		Assert.Equal("play_2", f_Sprite("Play"));
		Host.f_Wait(0.4f);
		Assert.False(f_Go("Play").activeSelf);
		string[] games = { "LearnWord", "Puzzle", "FlyPuzzle" };
		Assert.All(games, g => Assert.True(f_Go(g).activeSelf));

		// The loop samples 350 frames of 0.02 s, 7 s in all, and records whichever button's scale
		// changed. It adds a name only when it differs from the last one, so a pulse spanning many
		// frames counts once.
		var order = new List<string>();
		var last = games.ToDictionary(g => g, g => f_Go(g).transform.localScale.x);
		for (int i = 0; i < 350; i++)
		{
			Host.f_Wait(0.02f);
			// If two buttons change scale in the same frame, only the first in games order is
			// taken.
			string pulsing = games.FirstOrDefault(g => f_Go(g).transform.localScale.x != last[g]);
			if (pulsing != null && (order.Count == 0 || order.Last() != pulsing)) order.Add(pulsing);
			foreach (string g in games) last[g] = f_Go(g).transform.localScale.x;
		}
		// Four prompts in 7 s, with the order wrapping back to LearnWord, show the pulses cycling
		// through the buttons in this order, each with one choose_game prompt.
		Assert.Equal(new[] { "LearnWord", "Puzzle", "FlyPuzzle", "LearnWord" }, order);
		Assert.Equal(4, Game.f_Count("audio: Prompt: choose_game"));
	}

	[Theory]
	[InlineData("LearnWord", "gameLearnWord")]
	[InlineData("Puzzle", "PuzzleScene")]
	[InlineData("FlyPuzzle", "FlyPuzzle")]
	public void AGameButtonShowsTheFullScreenBannerThenLoadsItsGame(string button, string scene)
	{
		Game.f_Start();
		Host.f_Tap("Play");
		Host.f_Wait(1);
		Host.f_Tap(button);
		Host.f_Wait(0.1f);
		Assert.Equal(scene, Engine.m_activeScene);
		// The banner line must come before the scene line in the log.
		Assert.True(Engine.ml_log.IndexOf("ads: full-screen banner shown") < Engine.ml_log.IndexOf("scene: " + scene));
	}

	[Fact]
	public void EdgeButtonsLookPressedSiteOpensTheSiteRateMarksTheGameRated()
	{
		Game.f_Start();
		foreach (string button in new[] { "Site", "Rate", "Money", "Back" })
		{
			Host.f_Tap(button);
			// The pressed look is a scale of 0.93 in the tap's own frame, back to 1 within 0.2 s.
			Assert.Equal(0.93f, f_Go(button).transform.localScale.x);
			Host.f_Wait(0.2f);
			Assert.Equal(1f, f_Go(button).transform.localScale.x);
		}
		// Site is the only one of the four expected to log a url; Rate leaves 666 under
		// RateButton.
		Assert.Equal(1, Game.f_Count("url: http://www.kidsapps.example/"));
		Assert.Equal(666, PlayerPrefs.GetInt("RateButton"));
	}

	[Fact]
	public void RatePromptSlidesInOnTheFourthSessionInTheLanguageOkOpensTheStoreExitClosesIt()
	{
		// checkFlag says RUS but the saved lang 2 is GER, and the labels come out in German.
		// RateUs 3 stored makes this start the fourth session.
		c_StartManu.checkFlag = C_EnumsLang.LangFlag.RUS;
		f_StartWith(("RateUs", 3), ("lang", 2));
		// A tap on RateOk before the prompt has slid in opens nothing.
		Host.f_Tap("RateOk");
		Assert.DoesNotContain(Engine.ml_log, l => l.StartsWith("url:"));
		Host.f_Wait(1);
		// After 1 s the prompt sits at y 0; when it is not shown it stays at 2.5, as the next test
		// checks.
		Assert.Equal(0, f_Pos("RateUs").y);
		Assert.Equal("Sie werden wie das Spiel?!", f_Go("RateLabel0").GetComponent<TextMesh>().text);
		Assert.Equal("Bewerte es!!!", f_Go("RateLabel1").GetComponent<TextMesh>().text);
		Host.f_Tap("RateOk");
		Assert.Equal(1, Game.f_Count("url: market://details?id=com.example.app"));
		Host.f_Tap("RateExit");
		Assert.False(f_Go("RateUs").activeSelf);
		Assert.False(f_Go("RateMgla").activeSelf);
		// Play still responds once the prompt is closed, with exactly one play sound.
		Host.f_Tap("Play");
		Assert.Equal(1, Game.f_Count("audio: Menu: play"));
		Assert.Empty(Engine.ml_errors);
	}

	/// <summary>Shown on exactly the fourth session, never once rated.</summary>
	[Theory]
	[InlineData(2, 0)]
	[InlineData(4, 0)]
	[InlineData(3, 666)]
	public void RatePromptStaysAwayOnOtherSessionsAndOnceRated(int sessionsBefore, int rated)
	{
		// Stored sessions of 2 and 4 make this start the third and fifth; 3 with RateButton 666 is
		// the fourth but already rated. In each case the prompt stays at y 2.5 and its shade takes
		// no taps.
		f_StartWith(("RateUs", sessionsBefore), ("RateButton", rated));
		Host.f_Wait(1);
		Assert.Equal(2.5f, f_Pos("RateUs").y);
		Assert.False(f_Coll("RateMgla"));
	}

	[Fact]
	public void QuitButtonQuits()
	{
		Game.f_Start();
		Host.f_Tap("Quit");
		// The quit is both logged and flagged on Engine.
		Assert.Equal(1, Game.f_Count("quit"));
		Assert.True(Engine.m_quit);
	}

	[Fact]
	public void MascotPeeksAtTheEdgeThenStandsAndATapPlaysItsAnimationAndLaughThenItSlidesOff()
	{
		Game.f_Start();
		// Seeding Random right after the start fixes the random draws from here on, and the exact
		// times and positions below rely on them.
		Random.InitState(14);
		Host.f_Wait(10.3f);
		GameObject animal = Host.f_Find("Animal");
		float edge = Camera.main.aspect;
		// At 10.3 s it lies between the edge, the camera aspect, and 0.1 past it, untagged and
		// with an r sprite. 1.5 s later it is at edge + 0.4 and tagged animal.
		Assert.True(animal.transform.position.x > edge && animal.transform.position.x < edge + 0.1f);
		Assert.Equal("", animal.tag);
		Assert.EndsWith("r", animal.GetComponent<SpriteRenderer>().sprite.name);
		Host.f_Wait(1.5f);
		Assert.Equal(edge + 0.4f, animal.transform.position.x, 3);
		Assert.Equal("animal", animal.tag);

		Host.f_Wait(10);
		// After 10 more seconds it stands at (1.2, -0.6, 0); the first tap then laughs once and
		// switches to a b sprite.
		Assert.True(animal.transform.position == new Vector3(1.2f, -0.6f, 0));
		Assert.Equal(0, Game.f_Count("audio: FunnyAnimals: laugh"));
		Host.f_Tap("Animal");
		Assert.Equal(1, Game.f_Count("audio: FunnyAnimals: laugh"));
		Assert.EndsWith("b", animal.GetComponent<SpriteRenderer>().sprite.name);
		// more taps while it plays and while it slides off start nothing more
		Host.f_Wait(0.3f);
		Host.f_Tap("Animal");
		// This waits, up to 4 s, until it has passed x 1.3, so the third tap lands while it
		// leaves. The laugh count stays 1 and it ends at x 1.8.
		for (int i = 0; i < 200 && animal.transform.position.x < 1.3f; i++) Host.f_Wait(0.02f);
		Host.f_Tap("Animal");
		Host.f_Wait(2);
		Assert.Equal(1, Game.f_Count("audio: FunnyAnimals: laugh"));
		Assert.Equal(1.8f, animal.transform.position.x, 3);
	}

	[Fact]
	public void PauseFreezesTheGameAndResumesIt()
	{
		Game.f_Start();
		Host.f_Tap("Play");
		Host.f_Wait(1);
		Host.f_Tap("LearnWord");
		Host.f_Wait(4);
		// The snapshot joins the positions of every active bubble-tagged object, so a move of any
		// bubble changes the string.
		System.Func<string> bubbles = () => string.Join(" ", Engine.f_Objects().Where(o => o.tag == "bubble" && o.activeInHierarchy).Select(o => o.transform.position));
		string before = bubbles();
		// f_pauseCheck toggles: the first send pauses and the second resumes, as the sprite names
		// show.
		Host.f_Send("Pause", "f_pauseCheck");
		Assert.Equal("pause_on", f_Sprite("Pause"));
		int lines = Engine.ml_log.Count;
		Host.f_Wait(5);
		Assert.Equal(before, bubbles());
		// Nothing at all is logged during the 5 paused seconds.
		Assert.Equal(lines, Engine.ml_log.Count);
		Host.f_Send("Pause", "f_pauseCheck");
		Assert.Equal("pause_off", f_Sprite("Pause"));
		Host.f_Wait(1);
		Assert.NotEqual(before, bubbles());
	}

	[Theory]
	[InlineData(1024, 768, "Puzzle", "PuzzleScene", false)]
	[InlineData(1024, 768, "FlyPuzzle", "FlyPuzzle", false)]
	[InlineData(1280, 720, "Puzzle", "PuzzleScene", true)]
	public void EdgesAnchorAndEvdaviosFigureHidesOnANear4To3Screen(int width, int height, string button, string scene, bool figure)
	{
		// The player is started by hand here, with output silenced as f_Start does, so the
		// resolution is set before the first wait.
		Engine.f_Output = line => { };
		Game.f_NewPrefs();
		Host.f_Start();
		Screen.SetResolution(width, height, true);
		Host.f_Wait(1);
		// The edge buttons sit at plus and minus width over height: 1024x768 gives about 1.333 and
		// 1280x720 about 1.778. The figure is active only in the second case.
		float edge = (float)width / height;
		Assert.Equal(-edge, f_Pos("Site").x, 3);
		Assert.Equal(edge, f_Pos("Rate").x, 3);
		Host.f_Tap("Play");
		Host.f_Wait(1);
		Host.f_Tap(button);
		Host.f_Wait(5.5f);
		Assert.Equal(scene, Engine.m_activeScene);
		Assert.Equal(figure, f_Go("EvdavioFigure").activeSelf);
		Assert.Equal(1, Game.f_Count("animator: Evdavio: jump"));
		Assert.Empty(Engine.ml_errors);
	}

	[Theory]
	[InlineData(0, "gameLearnWord")]
	[InlineData(1, "PuzzleScene")]
	public void PlayMoveSlidesThePanelsOutAndBackThenLoadsTheChosenGame(int level, string scene)
	{
		Game.f_Start();
		// f_playOn moves PlayPanelPuzzle right and PlayPanelWord left and disables Play's
		// collider. f_playOff is sent "true" and the level, where 0 loads gameLearnWord and 1
		// loads PuzzleScene.
		Host.f_Send("PlayMove", "f_playOn");
		Host.f_Wait(1);
		Assert.True(f_Pos("PlayPanelPuzzle").x >= 0.5f);
		Assert.True(f_Pos("PlayPanelWord").x <= -0.5f);
		Assert.False(f_Coll("Play"));
		Host.f_Send("PlayMove", "f_playOff", "true", level.ToString());
		Host.f_Wait(1);
		Assert.Equal(scene, Engine.m_activeScene);
	}
}

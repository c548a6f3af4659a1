using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Lang = C_EnumsLang.LangFlag;

/// <summary>The three games: letter bubbles, word puzzle, letter pairs.</summary>
public class GameTests
{
	/// <summary>Starts with the language saved as a choice, taps Play, then the game's button.</summary>
	static void f_Open(string game, Lang lang = Lang.ENG)
	{
		string prefs = Game.f_NewPrefs();
		PlayerPrefs.SetInt("lang", (int)lang);
		UnityEngine.Random.InitState(5);
		Game.f_Start(prefs);
		Host.f_Wait(1);
		Host.f_Tap("Play");
		Host.f_Wait(2);
		Assert.True(Host.f_Tap(game));
		Host.f_Wait(0.1f);
	}

	static List<T> f_Live<T>() where T : Component
	{
		return Engine.f_Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
	}

	/// <summary>The mouse at a world point for one frame.</summary>
	static void f_Mouse(Vector3 at, bool down, bool held, bool up)
	{
		Input.f_SetMouse(Camera.main.WorldToScreenPoint(at), down, held, up);
		Host.f_Wait(0.02f);
	}

	static void f_TapAt(Component c)
	{
		Vector3 at = c.transform.position;
		f_Mouse(at, true, true, false);
		f_Mouse(at, false, false, true);
	}

	static void f_DragTo(Component c, Vector3 to)
	{
		f_Mouse(c.transform.position, true, true, false);
		for (int i = 0; i < 20; i++) f_Mouse(to, false, true, false);
		f_Mouse(to, false, false, true);
	}

	/// <summary>The clip of a letter id: its last two digits.</summary>
	static string f_Clip(object id) { string s = id.ToString(); return s.Substring(s.Length - 2); }

	/// <summary>What was played since a mark in the log.</summary>
	static List<string> f_Lines(int mark) { return Engine.ml_log.Skip(mark).Where(l => l.StartsWith("audio")).ToList(); }

	/// <summary>Waits for a tappable bubble in view, clear of the others, that passes the test.</summary>
	static C_BubleWord f_Bubble(Func<string, bool> ok)
	{
		for (int i = 0; i < 1000; i++)
		{
			var all = f_Live<C_BubleWord>().Where(b => b.m_BubbleBoxCol.enabled && b.transform.position.y < 0.9f).ToList();
			C_BubleWord found = all.FirstOrDefault(b => ok(b.name) && all.All(x => x == b || Vector3.Distance(x.transform.position, b.transform.position) > 0.2f));
			if (found != null) return found;
			Host.f_Wait(0.02f);
		}
		throw new Exception("no such bubble");
	}

	[Theory]
	[InlineData("LearnWord")]
	[InlineData("Puzzle")]
	[InlineData("FlyPuzzle")]
	public void EachGameLoadsInEveryLanguage(string game)
	{
		foreach (Lang lang in Enum.GetValues(typeof(Lang)))
		{
			f_Open(game, lang);
			Host.f_Wait(3);
			Assert.NotEqual("MainMenu", Engine.m_activeScene);
			Assert.True(Engine.ml_errors.Count == 0, lang + ": " + string.Join("; ", Engine.ml_errors.Select(e => e.Message)));
		}
	}

	[Theory]
	[InlineData(Lang.ENG)]
	[InlineData(Lang.RUS)]
	[InlineData(Lang.SWED)]
	public void LetterBubbles(Lang lang)
	{
		f_Open("LearnWord", lang);
		c_LeanPanel panel = f_Live<c_LeanPanel>()[0];
		BoxCollider block = Game.f_Find("SceneBlock").GetComponent<BoxCollider>();
		int task = panel.f_GetID();
		Assert.Empty(f_Live<C_BubleWord>());
		Host.f_Wait(1.2f);
		// the start voice, then the task: the find clip and the letter's own, while taps are blocked
		Assert.Equal(new[] { "audio: Voice: 0", "audio: Voice: 4", "audio: Voice: " + f_Clip(task) }, Engine.ml_log.Where(l => l.StartsWith("audio: Voice")));
		Assert.True(block.enabled);
		Host.f_Wait(0.5f);
		Assert.False(block.enabled);
		Assert.Equal(0, Game.f_Count("ads: small banner shown"));
		Host.f_Wait(0.4f);
		Assert.Equal(1, Game.f_Count("ads: small banner shown"));
		List<C_BubleWord> bubbles = f_Live<C_BubleWord>();
		Assert.Equal(6, bubbles.Count);
		float[] ys = bubbles.Select(b => b.transform.position.y).ToArray();
		Assert.All(ys, y => Assert.True(y < -0.5f));
		Host.f_Wait(0.5f);
		Assert.All(bubbles, (b, i) => Assert.True(b.transform.position.y > ys[i]));

		// right taps: voiced, the bubble flies to the panel; after 3 to 5 a new task
		int right = 0;
		while (panel.f_GetID() == task)
		{
			C_BubleWord b = f_Bubble(n => n == task.ToString());
			int mark = Engine.ml_log.Count;
			float far = Vector3.Distance(b.transform.position, panel.f_getPosition());
			f_TapAt(b);
			Assert.Equal("audio: Transcription: " + f_Clip(task), Engine.ml_log[mark]);
			Host.f_Wait(0.1f);
			Assert.True(Vector3.Distance(b.transform.position, panel.f_getPosition()) < far - 0.3f);
			Host.f_Wait(1);
			right++;
		}
		Assert.InRange(right, 3, 5);

		// taps are blocked while the new task is voiced; then a wrong letter is voiced, then an
		// UNCOMPL clip, and pops; an empty one pops without it
		C_Sound sound = f_Live<C_Sound>()[0];
		Assert.True(block.enabled);
		int at = Engine.ml_log.Count;
		f_TapAt(f_Live<C_BubleWord>().First(b => b.m_BubbleBoxCol.enabled && Math.Abs(b.transform.position.y) < 0.9f));
		Assert.DoesNotContain(f_Lines(at), l => l.StartsWith("audio: Transcription"));
		Host.f_Wait(1);
		Assert.Equal(new[] { "audio: Voice: 4", "audio: Voice: " + f_Clip(panel.f_GetID()) }, Engine.ml_log.Where(l => l.StartsWith("audio: Voice")).TakeLast(2));
		C_BubleWord wrong = f_Bubble(n => n != panel.f_GetID().ToString() && n != "-1");
		at = Engine.ml_log.Count;
		f_TapAt(wrong);
		AudioClip clip = sound.GetComponent<AudioSource>().clip;
		Assert.Contains(clip, sound.ml_UnCompl);
		Assert.Equal(new[] { "audio: Transcription: " + f_Clip(wrong.name), "audio: Sound: " + clip.name }, f_Lines(at));
		Assert.Null(wrong.msr_BubleSpriteRend.sprite);
		C_BubleWord empty = f_Bubble(n => n == "-1");
		at = Engine.ml_log.Count;
		f_TapAt(empty);
		Assert.DoesNotContain(f_Lines(at), l => l.StartsWith("audio: Sound"));
		Assert.Null(empty.msr_BubleSpriteRend.sprite);
		Assert.False(empty.m_BubbleBoxCol.enabled);

		Host.f_Key("Escape");
		Host.f_Wait(0.1f);
		Assert.Equal("MainMenu", Engine.m_activeScene);
		Assert.Equal(2, Game.f_Count("ads: full-screen banner shown"));
		Assert.Empty(Engine.ml_errors);
	}

	[Fact]
	public void BubblesThatLeaveTheViewRiseAgainFromBelow()
	{
		f_Open("LearnWord");
		Host.f_Wait(3);
		List<C_BubleWord> bubbles = f_Live<C_BubleWord>();
		int back = 0;
		for (int i = 0; i < 1500; i++)
		{
			float[] ys = bubbles.Select(b => b.transform.position.y).ToArray();
			Host.f_Wait(0.02f);
			back += bubbles.Where((b, j) => ys[j] > 1.2f && b.transform.position.y < -1.5f).Count();
		}
		Assert.True(back >= 6, back + " came back");
		Assert.Equal(bubbles, f_Live<C_BubleWord>());
	}

	[Theory]
	[InlineData(Lang.RUS, 33)]
	[InlineData(Lang.SWED, 29)]
	[InlineData(Lang.GER, 30)]
	public void EveryTaskLetterIsAskedOnceBeforeAnyRepeats(Lang lang, int letters)
	{
		f_Open("LearnWord", lang);
		Host.f_Wait(2);
		C_LearnWord learn = f_Live<C_LearnWord>()[0];
		var asked = new List<int> { learn.mc_learnPanel.f_GetID() };
		int mark = Engine.ml_log.Count;
		for (int i = 0; i < letters; i++)
		{
			learn.m_TaskCurentCount = 5;
			learn.f_NewTask();
			asked.Add(learn.mc_learnPanel.f_GetID());
			Host.f_Wait(1.1f);
		}
		Assert.Equal(Enumerable.Range((100 + (int)lang) * 100, letters), asked.Take(letters).OrderBy(i => i));
		Assert.Equal(asked.Skip(1).Select(i => "audio: Voice: " + f_Clip(i)), Engine.ml_log.Skip(mark).Where(l => l.StartsWith("audio: Voice") && l != "audio: Voice: 4"));
	}

	/// <summary>Drags each free tile onto a free slot of its letter.</summary>
	static void f_Solve()
	{
		foreach (C_Letter tile in f_Live<C_Letter>().Where(t => !t.m_SetInTrue).ToList())
		{
			f_DragTo(tile, f_Live<C_LatterPanel>().First(s => s.s_index == tile.s_index && !s.s_SetInTrue).transform.position);
		}
	}

	[Fact]
	public void WordPuzzle()
	{
		var clips = new Dictionary<string, string> { { "2.0.19", "0" }, { "18.20.13", "1" }, { "0.15.15.11.4", "2" }, { "1.14.0.19", "3" } };
		f_Open("Puzzle");
		Assert.Contains("audio: Voice: 2", Engine.ml_log);
		Host.f_Wait(1.5f);
		C_Puzzle puzzle = f_Live<C_Puzzle>()[0];
		string word = puzzle.m_wordTask;
		Assert.Equal(word, puzzle.msr_TaskSprite.sprite.name);
		List<C_Letter> tiles = f_Live<C_Letter>();
		List<C_LatterPanel> slots = f_Live<C_LatterPanel>();
		Assert.Equal(word.Split('.'), tiles.Select(t => t.name));
		Assert.Equal(word.Split('.'), slots.Select(s => s.name));

		// pressed, a tile grows and the free slots of its letter blink; dropped far off it goes back
		C_Letter tile = tiles[0];
		Vector3 home = tile.transform.position, away = new Vector3(-1.6f, 0.9f, 0);
		f_Mouse(home, true, true, false);
		Assert.Equal(1.4f, tile.transform.localScale.x);
		Assert.Equal(slots.Select(s => s.s_index == tile.s_index), slots.Select(s => s.ms_Oreol.activeSelf));
		for (int i = 0; i < 20; i++) f_Mouse(away, false, true, false);
		f_Mouse(away, false, false, true);
		Assert.All(slots, s => Assert.False(s.ms_Oreol.activeSelf));
		Host.f_Wait(1);
		Assert.True(Vector3.Distance(home, tile.transform.position) <= 0.1f);
		Assert.DoesNotContain(Engine.ml_log, l => l.StartsWith("audio: Transcription"));

		// dropped on its slot it is voiced and snaps in; pressed again meanwhile, it is not picked up
		int mark = Engine.ml_log.Count;
		f_DragTo(tile, slots.First(s => s.s_index == tile.s_index).transform.position);
		Assert.Equal("audio: Transcription: " + tile.msr_LatterSprite.sprite.name, Engine.ml_log[mark]);
		f_TapAt(tile);
		Assert.True(tile.transform.localScale.x < 1.4f);
		Host.f_Wait(0.5f);
		Assert.False(tile.gameObject.activeSelf);
		Assert.Equal(tile.msr_LatterSprite.sprite, slots.First(s => s.s_SetInTrue).msr_LatterSprtRenderer.sprite);

		// all placed: a compliment, the you-collected clip, the word's own; the panels slide out and
		// back with the next picture; Evdavio jumps every 5 s
		f_Solve();
		mark = Engine.ml_log.Count;
		var jumps = new List<float>();
		float top = 0;
		for (int i = 0; i < 600; i++)
		{
			int count = Engine.ml_log.Count;
			Host.f_Wait(0.02f);
			if (Engine.ml_log.Skip(count).Contains("animator: Evdavio: jump")) jumps.Add(Time.time);
			top = Math.Max(top, puzzle.ms_TaskPanel.transform.position.y);
		}
		List<string> voiced = f_Lines(mark).Where(l => l.StartsWith("audio: Puzzle")).ToList();
		Assert.Contains(voiced[0].Substring(15), puzzle.mc_sound.ml_compliments.Select(c => c.name));
		Assert.Equal(new[] { "audio: Puzzle: 3", "audio: Puzzle: " + clips[word] }, voiced.Skip(1));
		Assert.True(top >= 1.7f);
		Assert.Equal(0.55f, puzzle.ms_TaskPanel.transform.position.y, 2);
		Assert.Equal(0f, puzzle.ms_LetterPanel.transform.position.y, 2);
		Assert.NotEqual(word, puzzle.m_wordTask);
		Assert.Equal(puzzle.m_wordTask, puzzle.msr_TaskSprite.sprite.name);
		Assert.True(jumps.Count >= 2);
		Assert.All(jumps.Skip(1).Select((t, i) => t - jumps[i]), gap => Assert.InRange(gap, 4.95f, 5.1f));

		Host.f_Key("Escape");
		Host.f_Wait(0.1f);
		Assert.Equal("MainMenu", Engine.m_activeScene);
		Assert.Empty(Engine.ml_errors);
	}

	/// <summary>Each picture once a round, with a tile a letter, ё/å/ä/ö/ñ among them, and its own voice.</summary>
	[Theory]
	[InlineData(Lang.RUS, 6, "32.6=5")]
	[InlineData(Lang.SWED, 5, "27.15.15.11.4=2 1.26.19=3")]
	[InlineData(Lang.ISP, 5, "15.8.26.0=3")]
	public void EveryPictureComesOnceWithItsTilesAndVoice(Lang lang, int pictures, string special)
	{
		f_Open("Puzzle", lang);
		Host.f_Wait(1.5f);
		C_Puzzle puzzle = f_Live<C_Puzzle>()[0];
		var shown = new Dictionary<string, string>();
		for (int i = 0; i < pictures; i++)
		{
			string word = puzzle.m_wordTask;
			List<C_Letter> tiles = f_Live<C_Letter>();
			Assert.Equal(word.Split('.'), tiles.Select(t => t.name));
			Assert.All(tiles, t => Assert.Equal(t.s_index, int.Parse(t.msr_LatterSprite.sprite.name)));
			int mark = Engine.ml_log.Count;
			f_Solve();
			Host.f_Wait(6);
			shown.Add(word, f_Lines(mark).Where(l => l.StartsWith("audio: Puzzle")).ElementAt(2).Substring(15));
		}
		Assert.Equal(Enumerable.Range(0, pictures).Select(i => i.ToString()), shown.Values.OrderBy(v => v));
		foreach (string[] pair in special.Split(' ').Select(p => p.Split('='))) Assert.Equal(pair[1], shown[pair[0]]);
		Assert.Empty(Engine.ml_errors);
	}

	/// <summary>A capital in a task word adds no other letter.</summary>
	[Fact]
	public void ACapitalInATaskWordIsNoOtherLetter()
	{
		string path = Path.Combine(AppContext.BaseDirectory, "Resources", "words", "ITALTask", "Task.txt"), words = File.ReadAllText(path);
		File.WriteAllText(path, words.Replace("sole", "Sole"));
		try { f_Open("Puzzle", Lang.ITAL); }
		finally { File.WriteAllText(path, words); }
		Assert.Contains("14.11.4", f_Live<C_Puzzle>()[0].ml_TaskSprte.Select(t => t.name));
	}

	/// <summary>Near a cycle's end the pool holds only words too long for the tiles: a short one still comes.</summary>
	[Fact]
	public void APoolOfOnlyLongWordsStillGivesTheShortOne()
	{
		Game.f_Start();
		c_StartManu.checkFlag = Lang.RUS;
		Engine.f_LoadSceneNow("PuzzleScene");
		f_Live<C_LoadDataLearnWord>()[0].ml_RusName = new List<string> { "черепаха", "кот", "крокодил", "велосипед", "карандаш", "лягушонок" };
		var play = new Thread(() => { for (int i = 0; i < 3; i++) { Host.f_Wait(1.5f); f_Solve(); Host.f_Wait(5); } });
		play.IsBackground = true;
		play.Start();
		Assert.True(play.Join(10000), "the game hangs on level start");
		Assert.Equal("10.14.18", f_Live<C_Puzzle>()[0].m_wordTask);
	}

	[Theory]
	[InlineData(Lang.ENG)]
	[InlineData(Lang.RUS)]
	[InlineData(Lang.SWED)]
	public void LetterPairs(Lang lang)
	{
		f_Open("FlyPuzzle", lang);
		Assert.Contains("audio: Voice: 1", Engine.ml_log);
		Host.f_Wait(1.5f);
		C_ParaLatter para = f_Live<C_ParaLatter>()[0];
		C_Sound sound = f_Live<C_Sound>()[0];
		Func<string> played = () => "audio: Sound: " + sound.GetComponent<AudioSource>().clip.name;
		List<string> places = para.ml_TransformLatter.Select(t => t.position.ToString()).OrderBy(p => p).ToList();
		List<c_pLetter> letters = f_Live<c_pLetter>();
		Assert.Equal(places, letters.Select(l => l.transform.position.ToString()).OrderBy(p => p));
		List<List<c_pLetter>> pairs = letters.GroupBy(l => l.name).Select(g => g.ToList()).ToList();
		Assert.Equal(4, pairs.Count);
		Assert.All(pairs, p => Assert.Equal(2, p.Count));

		// a first tap grows and voices a letter; one of another pair shrinks it back, with UNCOMPL
		int mark = Engine.ml_log.Count;
		f_TapAt(pairs[0][0]);
		Host.f_Wait(0.3f);
		Assert.Equal(1.4f, pairs[0][0].transform.localScale.x, 2);
		f_TapAt(pairs[1][0]);
		Host.f_Wait(0.3f);
		Assert.Equal(1f, pairs[0][0].transform.localScale.x, 2);
		Assert.Contains(sound.GetComponent<AudioSource>().clip, sound.ml_UnCompl);
		Assert.Equal(new[] { "audio: Transcription: " + f_Clip(pairs[0][0].name), played() }, f_Lines(mark));

		// a pair flies out with the info clip or a compliment
		float tapped = 0;
		foreach (List<c_pLetter> pair in pairs)
		{
			mark = Engine.ml_log.Count;
			f_TapAt(pair[0]);
			f_TapAt(pair[1]);
			tapped = Time.time;
			List<string> lines = f_Lines(mark);
			Assert.Equal("audio: Transcription: " + f_Clip(pair[0].name), lines[0]);
			Assert.True(lines[1] == "audio: ParaLatter: well_done" || lines[1] == played() && sound.ml_compliments.Contains(sound.GetComponent<AudioSource>().clip), lines[1]);
			Host.f_Wait(0.3f);
		}
		for (int i = 0; i < 200 && para.m_letterCount < 8; i++) Host.f_Wait(0.02f);
		Assert.All(letters, l => Assert.True(l.transform.position.y >= 1.5f));

		// all gone: a tap in that very frame, then a new level
		var tap = new Thread(() => f_TapAt(Game.f_Find("Pause").transform));
		tap.IsBackground = true;
		tap.Start();
		Assert.True(tap.Join(5000), "a tap as the last pair left hangs the game");
		Host.f_Wait(1.5f);
		Assert.Equal(places, letters.Select(l => l.transform.position.ToString()).OrderBy(p => p));
		Assert.All(letters, l => Assert.False(l.isChousen));

		// 20 s with no tap on a letter: one unsolved pair pulses with the hint voice
		while (!Engine.ml_log.Contains("audio: Prompt: find_pair") && Time.time < tapped + 21) Host.f_Wait(0.02f);
		Assert.InRange(Time.time - tapped, 19.9f, 20.1f);
		Host.f_Wait(0.5f);
		List<c_pLetter> pulsing = letters.Where(l => l.transform.localScale.x > 1.1f).ToList();
		Assert.Equal(2, pulsing.Count);
		Assert.Equal(pulsing[0].name, pulsing[1].name);

		Host.f_Key("Escape");
		Host.f_Wait(0.1f);
		Assert.Equal("MainMenu", Engine.m_activeScene);
		Assert.Empty(Engine.ml_errors);
	}
}

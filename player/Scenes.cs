// The host's part: the game's scenes, built in code as the engine's scene files would hold them.
// Art is blank: sprites and clips are made here with names only.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static readonly string[] ml_rusName = { "кот", "солнце", "яблоко", "лодка", "ананас", "ёж" };

	/// <summary>Registers the scenes in build order.</summary>
	public static void f_Register()
	{
		// Registration order is build order. Host.f_Start loads the first name, so "Start" is
		// scene 0, and Engine.f_LoadScene(int) indexes this same list: 1 is MainMenu, 2
		// gameLearnWord, 3 PuzzleScene, 4 FlyPuzzle. Reordering these lines renumbers every scene
		// that is loaded by index.
		Engine.f_AddScene("Start", f_Start);
		Engine.f_AddScene("MainMenu", f_MainMenu);
		Engine.f_AddScene("gameLearnWord", f_LearnWord);
		Engine.f_AddScene("PuzzleScene", f_Puzzle);
		Engine.f_AddScene("FlyPuzzle", f_FlyPuzzle);
	}

	/// <summary>
	/// The parent is set first and the position is then given through transform.position, not
	/// localPosition. So x, y and z are meant as world coordinates even for children, as in the
	/// panels below.
	/// </summary>
	static GameObject f_Object(string name, float x, float y, float z = 0, GameObject parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static SpriteRenderer f_Sprite(GameObject go, string sprite)
	{
		var r = go.AddComponent<SpriteRenderer>();
		// A null name leaves the renderer without a sprite. Host.f_Look skips such renderers, so
		// these objects show in "look" only once a script assigns a sprite.
		r.sprite = sprite == null ? null : new Sprite(sprite);
		return r;
	}

	static BoxCollider f_Box(GameObject go, bool enabled = true, float size = 1)
	{
		// Engine.f_Frame finds tap targets through Physics.Raycast, which skips disabled
		// colliders. Host.f_Find prefers a same-named object whose collider is enabled, so the
		// flag passed here also decides which object "tap" picks.
		var c = go.AddComponent<BoxCollider>();
		c.enabled = enabled;
		// BoxCollider.f_Hit multiplies size by the object's lossyScale. A size of 1 on an object
		// scaled 4 by 2.2 covers 4 by 2.2 world units. The fixed 0.1 depth makes the hit distance
		// depend almost only on z.
		c.size = new Vector3(size, size, 0.1f);
		return c;
	}

	/// <summary>A button: a sprite of its name and a collider.</summary>
	static GameObject f_Button(string name, float x, float y, float z = 0, GameObject parent = null, string tag = null, bool enabled = true, float size = 0.3f)
	{
		GameObject go = f_Object(name, x, y, z, parent, tag);
		// The sprite is the lowercased object name, so "Play" shows sprite "play" and "MoreGames"
		// shows "moregames".
		f_Sprite(go, name.ToLowerInvariant());
		f_Box(go, enabled, size);
		return go;
	}

	/// <summary>
	/// The clip is mono at 8000 samples a second, so length = samples / 8000. The default 0.5 s
	/// gives 4000 samples. AudioSource then reports playing for 0.5 s of real time, which is 25
	/// frames of 0.02.
	/// </summary>
	static AudioClip f_Clip(string name, float seconds = 0.5f) { return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false); }

	static List<Sprite> f_Sprites(params string[] names) { return names.Select(n => new Sprite(n)).ToList(); }

	/// <summary>A curve from time, value pairs.</summary>
	static AnimationCurve f_Curve(params float[] tv)
	{
		// Values are read in pairs and a trailing odd value is dropped. f_Curve(0, 1, 0.5f, 1.2f,
		// 1, 1) gives three keys: (0, 1), (0.5, 1.2) and (1, 1).
		var keys = new Keyframe[tv.Length / 2];
		for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(tv[2 * i], tv[2 * i + 1]);
		return new AnimationCurve(keys);
	}

	static SpriteRenderer f_Overlay(string name, float z)
	{
		SpriteRenderer r = f_Sprite(f_Object(name, 0, 0, z), "dark");
		// The overlay starts fully transparent, so Host.f_Look does not list it; its colour alpha
		// must be raised before it shows.
		r.color = new Color(0, 0, 0, 0);
		// With orthographicSize 1 at 1280x720, the view is about 3.56 by 2 world units. A 4 by 2.2
		// sprite therefore covers it with a margin.
		r.transform.localScale = new Vector3(4, 2.2f, 1);
		return r;
	}

	static void f_Camera()
	{
		// Camera.main only finds an enabled camera on an active object tagged MainCamera, so the
		// tag is required. A scene without this call, like Start, has no main camera, and
		// Host.f_Tap and f_Drag return false there.
		f_Object("Main Camera", 0, 0, -10, null, "MainCamera").AddComponent<Camera>();
	}

	static void f_Start()
	{
		// Scene 0 has only this object: no camera and nothing drawn.
		new GameObject("StartManager").AddComponent<C_StartManagerGoogle>();
	}

	static void f_MainMenu()
	{
		f_Camera();
		// The background sits at z 5, behind everything at z 0, and its 3.6 by 2 scale covers the
		// view.
		f_Sprite(f_Object("Background", 0, 0, 5), "menu_background").transform.localScale = new Vector3(3.6f, 2, 1);
		GameObject menu = f_Object("Menu", 0, 0);
		menu.AddComponent<AudioSource>();
		c_StartManu startMenu = menu.AddComponent<c_StartManu>();
		startMenu.multilier = 10;
		startMenu.ms_StartMenu = menu;
		// Play and the Puzzle button share the point (0, -0.1) at z 0. While both are active,
		// Physics.Raycast keeps the first collider on a tie, so Play, created earlier, takes a tap
		// at that point.
		startMenu.ms_play = f_Button("Play", 0, -0.1f, 0, null, "play", true, 0.6f);
		startMenu.msr_play = startMenu.ms_play.GetComponent<SpriteRenderer>();
		startMenu.ms_LearnLatter = f_Button("LearnWord", -0.8f, -0.1f, 0, null, "learmWord", true, 0.5f);
		startMenu.ms_Puzzle = f_Button("Puzzle", 0, -0.1f, 0, null, "puzzle", true, 0.5f);
		startMenu.ms_FlyPuzle = f_Button("FlyPuzzle", 0.8f, -0.1f, 0, null, "flyPuzzle", true, 0.5f);
		startMenu.ml_games = new List<GameObject> { startMenu.ms_LearnLatter, startMenu.ms_Puzzle, startMenu.ms_FlyPuzle };
		// The three game buttons start inactive. Host.f_Find and Physics.Raycast both skip
		// inactive objects, so "tap LearnWord" reports not found until a script activates them.
		foreach (GameObject game in startMenu.ml_games) game.SetActive(false);
		startMenu.m_AudioClip = f_Clip("choose_game", 1.5f);
		startMenu.m_AudioClipPlay = f_Clip("play");
		startMenu.ml_playAnim = f_Sprites("play_0", "play_1", "play_2", "play_3", "play_4");
		startMenu.curent_flag = C_EnumsLang.LangFlag.ENG;

		// Edge buttons, anchored by c_border.
		GameObject delta = f_Object("BorderDelta", 0.3f, 0);
		// Each tuple holds name, tag, y and side; all four buttons start at x 0. Site and Money
		// get the left side and Rate and Back the right, and all share one BorderDelta object.
		foreach (var edge in new[] { ("Site", "site", -0.75f, c_border.borderSide.left), ("Money", "money", -0.25f, c_border.borderSide.left),
		                             ("Rate", "rate", -0.75f, c_border.borderSide.right), ("Back", "back", -0.25f, c_border.borderSide.right) })
		{
			GameObject button = f_Button(edge.Item1, 0, edge.Item3, 0, null, edge.Item2);
			button.AddComponent<buttonScale>();
			c_border border = button.AddComponent<c_border>();
			border.me_side = edge.Item4;
			border.delta = delta;
		}

		// The language picker: two panels of flags off screen, the active-language button, the overlay and the blocker.
		GameObject activLang = f_Button("ActivLang", 1.45f, 0.8f, 0, null, "ActivLang");
		startMenu.msr_ActivLangSpriteRender = activLang.GetComponent<SpriteRenderer>();
		C_LangPanelMove langPanel = f_Object("LangPanel", 0, 0).AddComponent<C_LangPanelMove>();
		startMenu.mc_langPanelMove = langPanel;
		langPanel.ms_LangActiv = activLang;
		langPanel.m_BoxColLangActiv = activLang.GetComponent<BoxCollider>();
		// The language overlay sits at z -1. Once its collider is enabled, the camera's ray meets
		// it at distance 8.95 against 9.95 for buttons at z 0, so it takes the tap instead of the
		// menu.
		langPanel.msr_Mgla = f_Overlay("LangMgla", -1);
		langPanel.m_alfaMgla = 1;
		langPanel.m_BoxColBlock = f_Box(langPanel.msr_Mgla.gameObject, false, 1);
		langPanel.blocker = f_Object("LangBlocker", 0, 0);
		langPanel.blocker.SetActive(false);
		// The panels at x ±2.7 lie beyond the view's half-width of about 1.78, so the flags start
		// off screen.
		GameObject left = f_Object("LangLeft", -2.7f, 0, -2), right = f_Object("LangRight", 2.7f, 0, -2);
		langPanel.ms_TransformLeftlang = left.transform;
		langPanel.ms_TransfornRightLang = right.transform;
		// The loop casts 0..7 to LangFlag, so flag i is the enum's i-th value. Each pass adds one
		// sprite before reading ml_flags[i], which keeps the index aligned only if the list starts
		// empty.
		for (int i = 0; i < 8; i++)
		{
			var lang = (C_EnumsLang.LangFlag)i;
			startMenu.ml_flags.Add(new Sprite("flag_" + lang));
			// Flags 0–3 go under LangLeft and 4–7 under LangRight, 0.3 apart. For example, i = 5
			// gives x 3.1 + 1 × 0.3 = 3.4. Their colliders start disabled.
			GameObject flag = f_Object(lang.ToString(), (i < 4 ? -4f : 3.1f) + i % 4 * 0.3f, 0, -2, i < 4 ? left : right, "LangSet");
			flag.AddComponent<SpriteRenderer>().sprite = startMenu.ml_flags[i];
			langPanel.ml_langSetBoxCol.Add(f_Box(flag, false, 0.25f));
			flag.AddComponent<C_ButtonType>().me_lang = lang;
		}

		// The play panels that C_playMove slides out of the play button.
		C_playMove playMove = f_Object("PlayMove", 0, 0).AddComponent<C_playMove>();
		startMenu.mc_playMove = playMove;
		playMove.ms_play = startMenu.ms_play.transform;
		// Both play panels sit behind the play button at z 0.5 and start inactive.
		playMove.ms_Puzzle = f_Sprite(f_Object("PlayPanelPuzzle", 0, -0.1f, 0.5f), "panel_puzzle").transform;
		playMove.ms_WordLearn = f_Sprite(f_Object("PlayPanelWord", 0, -0.1f, 0.5f), "panel_word").transform;
		playMove.ms_Puzzle.gameObject.SetActive(false);
		playMove.ms_WordLearn.gameObject.SetActive(false);

		GameObject prompt = f_Object("Prompt", 0, 0);
		prompt.AddComponent<AudioSource>();
		startMenu.mc_prompt = prompt.AddComponent<C_Prompt>();
		startMenu.mc_prompt.m_anCurve = f_Curve(0, 1, 0.5f, 1.2f, 1, 1);

		// The rate prompt: a panel above the screen, its overlay with the blocking collider.
		GameObject ratePanel = f_Object("RateUs", 0, 2.5f, -3);
		C_RateUs rate = ratePanel.AddComponent<C_RateUs>();
		// Engine.f_Frame runs Start and Update only for enabled behaviours, but Awake still runs
		// at scene load. So C_RateUs wakes here and starts only when enabled.
		rate.enabled = false;
		startMenu.mc_Rate = rate;
		rate.ms_RateUs = ratePanel;
		f_Sprite(ratePanel, "rate_panel");
		rate.msr_Mgla = f_Overlay("RateMgla", -2.5f);
		rate.m_BoxCollBlock = f_Box(rate.msr_Mgla.gameObject, false, 1);
		rate.mt_Label0 = f_Object("RateLabel0", 0, 2.8f, -3.1f, ratePanel).AddComponent<TextMesh>();
		rate.mt_Label1 = f_Object("RateLabel1", 0, 2.6f, -3.1f, ratePanel).AddComponent<TextMesh>();
		rate.mt_Label0.text = "Did you like the game?!";
		rate.mt_Label1.text = "Rate it!!!";
		foreach (var button in new[] { ("RateOk", "Rate_Ok", -0.3f), ("RateExit", "Rate_Exit", 0.3f) })
		{
			// The rate buttons are children of the panel, at z -3.1 in front of it, with colliders
			// off. The same colliders are also kept in ml_buttonList.
			GameObject go = f_Button(button.Item1, button.Item3, 2.25f, -3.1f, ratePanel, button.Item2, false);
			go.AddComponent<buttonScale>();
			rate.ml_buttonList.Add(go.GetComponent<BoxCollider>());
		}

		// The mascot.
		GameObject animals = f_Object("FunnyAnimals", 0, 0);
		C_FunnyAnimals funny = animals.AddComponent<C_FunnyAnimals>();
		funny.au_animal = animals.AddComponent<AudioSource>();
		GameObject animal = f_Object("Animal", 0, 0, -0.5f, null, "animal");
		// A prefab is left out of Engine.f_Objects, so the template is never woken, raycast or
		// listed. Its sprite starts empty.
		animal.isPrefab = true;
		f_Sprite(animal, null);
		f_Box(animal, true, 0.4f);
		funny.ms_animalPref = animal;
		funny.ms_parent = f_Object("Animals", 0, 0).transform;
		// The two spots are mirrored at x ±1.2, y -0.6.
		funny.ml_animalPos = new List<Transform> { f_Object("AnimalPos0", -1.2f, -0.6f).transform, f_Object("AnimalPos1", 1.2f, -0.6f).transform };
		funny.mau_laugh = f_Clip("laugh");
		funny.mau_racoon = f_Clip("racoon");
		funny.ml_Raccon = f_Sprites("1r", "2r", "3r");
		funny.ml_Boy = f_Sprites("2b", "3b", "4b");

		f_Button("Quit", 1.45f, -0.8f).AddComponent<QuitButtonScript>();

		// More games, with the promo module and its panel.
		GameObject promo = f_Button("MoreGames", -1.45f, 0.8f);
		promo.AddComponent<OpenPublishserAccount>();
		promo.AddComponent<PromoModule>();
		promo.AddComponent<MarketBridge>();
		// The promo panel is built from RectTransforms. The scroller is inset 5 units on each side
		// of the panel.
		GameObject pannel = new GameObject("PromoPanel", typeof(RectTransform));
		pannel.transform.localPosition = new Vector3(0, -50, 0);
		pannel.AddComponent<PannelResizer>();
		GameObject scroller = new GameObject("PromoScroll", typeof(RectTransform));
		scroller.transform.parent = pannel.transform;
		((RectTransform)scroller.transform).offsetMin = new Vector2(5, 5);
		((RectTransform)scroller.transform).offsetMax = new Vector2(-5, -5);
		GameObject content = new GameObject("PromoContent", typeof(RectTransform));
		content.transform.parent = scroller.transform;
		((RectTransform)content.transform).sizeDelta = new Vector2(60, 3 * 100 + 20);
		content.AddComponent<VerticalLayoutGroup>().padding = new RectOffset { top = 10, bottom = 10 };
		scroller.AddComponent<ScrollRect>().content = (RectTransform)content.transform;
	}

	/// <summary>The loader of a game's data, with one three-digit prefix a language, in LangFlag order.</summary>
	static C_LoadDataLearnWord f_LoadData(c_wordTranscription transcription, C_Sound sound)
	{
		C_LoadDataLearnWord load = f_Object("LoadData", 0, 0).AddComponent<C_LoadDataLearnWord>();
		load.mc_Transcriptiom = transcription;
		load.mc_sound = sound;
		// Eight prefixes, 100 to 107, one for each flag in LangFlag order: prefix 100 + i belongs
		// to flag i.
		load.ml_langIndex = new List<int> { 100, 101, 102, 103, 104, 105, 106, 107 };
		// A new list is built from ml_rusName, so changes the loader makes to its list leave the
		// shared array untouched.
		load.ml_RusName = new List<string>(ml_rusName);
		return load;
	}

	static c_wordTranscription f_Transcription()
	{
		GameObject go = f_Object("Transcription", 0, 0);
		go.AddComponent<AudioSource>();
		return go.AddComponent<c_wordTranscription>();
	}

	/// <summary>C_Sound on the given object (with its AudioSource), voicing tasks through its own "Voice" source.</summary>
	static C_Sound f_Sound(GameObject go)
	{
		// In the Puzzle scene the game object already has an AudioSource from f_Puzzle, so none is
		// added. In the other games a fresh "Sound" object gets one.
		if (go.GetComponent<AudioSource>() == null) go.AddComponent<AudioSource>();
		C_Sound sound = go.AddComponent<C_Sound>();
		// The voice plays through a separate "Voice" object, so it does not share a source with
		// other sounds.
		sound.m_startSourse = f_Object("Voice", 0, 0).AddComponent<AudioSource>();
		sound.m_latterToPosSound = f_Clip("letter_to_place");
		return sound;
	}

	static void f_Pause()
	{
		C_pause pause = f_Object("Pause", -1.55f, 0.85f).AddComponent<C_pause>();
		pause.pauseOff = new Sprite("pause_off");
		pause.pauseOn = new Sprite("pause_on");
		pause.ms_SpriteRenderer = pause.gameObject.AddComponent<SpriteRenderer>();
		pause.ms_SpriteRenderer.sprite = pause.pauseOff;
		pause.transform.localScale = new Vector3(0.2f, 0.2f, 1);
	}

	/// <summary>Evdavio, with the animator, and its figure that hides itself on a near-4:3 screen.</summary>
	static void f_Evdavio()
	{
		// The Animator sits on the parent, and the sprite with EvdavioAppearanceHandler sits on
		// the child at the same spot.
		GameObject evdavio = f_Object("Evdavio", 1.45f, -0.7f);
		evdavio.AddComponent<Animator>();
		GameObject figure = f_Object("EvdavioFigure", 1.45f, -0.7f, 0, evdavio);
		f_Sprite(figure, "evdavio");
		figure.transform.localScale = new Vector3(0.4f, 0.5f, 1);
		figure.AddComponent<EvdavioAppearanceHandler>();
	}

	static void f_LearnWord()
	{
		f_Camera();
		GameObject game = f_Object("LearnWord", 0, 0);
		game.AddComponent<AudioSource>();
		C_LearnWord learn = game.AddComponent<C_LearnWord>();
		learn.ms_LearnWord = game;
		// The bubble parent at y -1.6 starts below the view, whose vertical bound for a unit
		// object is 1.5.
		learn.ms_Bubles = f_Object("Bubbles", 0, -1.6f);
		learn.mc_transcription = f_Transcription();
		learn.mc_sound = f_Sound(f_Object("Sound", 0, 0));
		learn.mc_sound.mc_learnWord = learn;
		learn.mc_LoadData = f_LoadData(learn.mc_transcription, learn.mc_sound);
		learn.mc_LoadData.mc_learnWord = learn;
		// The SceneBlock box is 10 units wide at z -5, so it covers the whole view in front of the
		// game. While it is enabled, a tap ray meets it at distance 4.95, before any bubble at z
		// 0.
		learn.ms_SceneColl = f_Box(f_Object("SceneBlock", 0, 0, -5), true, 10);
		learn.m_bubbleCount = 6;
		learn.m_flySpeed = 0.3f;
		learn.ml_bubleSprite = f_Sprites("bubble_0", "bubble_1", "bubble_2");
		learn.mlEmptyBuble = f_Sprites("empty_0", "empty_1", "empty_2");

		GameObject panel = f_Object("LearnPanel", 0, 0.7f, 1);
		c_LeanPanel learnPanel = panel.AddComponent<c_LeanPanel>();
		learn.mc_learnPanel = learnPanel;
		learnPanel.ms_panel = panel.transform;
		// Behind the letter at z 0.9 sits the oreol at z 1.1, both under the panel at z 1.
		learnPanel.ms_oreol = f_Sprite(f_Object("Oreol", 0, 0.7f, 1.1f, panel), "oreol").transform;
		learnPanel.ms_oreol.localScale = new Vector3(0.5f, 0.5f, 1);
		learnPanel.msr_Renderer = f_Sprite(f_Object("TaskLetter", 0, 0.7f, 0.9f, panel), null);
		learnPanel.ms_letter = learnPanel.msr_Renderer.transform;
		learnPanel.an_blink = f_Curve(0, 0, 0.5f, 0.5f, 1, 0.4f);

		GameObject bubble = f_Object("Bubble", 0, 0, 0, null, "bubble");
		bubble.isPrefab = true;
		C_BubleWord word = bubble.AddComponent<C_BubleWord>();
		word.msr_BubleSpriteRend = f_Sprite(bubble, null);
		// The letter child sits at z -0.1, in front of its bubble. The sphere collider starts
		// disabled, so a fresh bubble cannot be tapped.
		word.msr_WordPsriteRend = f_Sprite(f_Object("Letter", 0, 0, -0.1f, bubble), null);
		word.m_BubbleBoxCol = bubble.AddComponent<SphereCollider>();
		word.m_BubbleBoxCol.radius = 0.15f;
		word.m_BubbleBoxCol.enabled = false;
		word.mcf_ConstantForse = bubble.AddComponent<ConstantForce>();
		word.m_anCurve = f_Curve(0, 1, 1, 0.97f);
		word.m_anCurveSwing = f_Curve(0, 1, 1, 1);
		learn.ms_prefBubles = bubble;
		f_Pause();
	}

	static void f_Puzzle()
	{
		f_Camera();
		GameObject game = f_Object("Puzzle", 0, 0);
		game.AddComponent<AudioSource>();
		C_Puzzle puzzle = game.AddComponent<C_Puzzle>();
		// The game object now holds two AudioSources: the one added above and mau_SecondSourse.
		// GetComponent<AudioSource> returns the first.
		puzzle.mau_SecondSourse = game.AddComponent<AudioSource>();
		puzzle.mc_sound = f_Sound(game);
		puzzle.ms_GameScene = game;
		puzzle.mc_Transcription = f_Transcription();
		puzzle.mc_loaddata = f_LoadData(puzzle.mc_Transcription, puzzle.mc_sound);
		puzzle.mc_loaddata.mc_puzzle = puzzle;

		puzzle.ms_TaskPanel = f_Object("TaskPanel", 0, 0.55f, 1);
		puzzle.msr_TaskSprite = f_Sprite(f_Object("Picture", 0, 0.55f, 1, puzzle.ms_TaskPanel), null);
		puzzle.msr_TaskSprite.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		puzzle.ms_LetterPanel = f_Object("LetterPanel", 0, 0, 1);
		puzzle.mc_move = f_Object("Move", 0, 0).AddComponent<c_move>();
		// The home transforms match the task panel's and letter panel's starting positions.
		puzzle.mc_move.ms_TaskPanel = f_Object("TaskPanelHome", 0, 0.55f, 1).transform;
		puzzle.mc_move.ms_latterPanel = f_Object("LetterPanelHome", 0, 0, 1).transform;
		// This needs ml_letterPos to exist before Add is called. The seven slots run from x -1.2
		// to 1.2 in steps of 0.4, at y -0.7.
		for (int i = 0; i < 7; i++) puzzle.ml_letterPos.Add(f_Object("TilePos" + i, -1.2f + i * 0.4f, -0.7f).transform);
		puzzle.m_anCurve1 = f_Curve(0, 1, 0.5f, 1.1f, 1, 1);
		puzzle.m_anCurve2 = f_Curve(0, 1, 0.5f, 0.9f, 1, 1);
		puzzle.m_anCurve3 = f_Curve(0, 1, 0.3f, 1.15f, 0.6f, 0.95f, 1, 1);

		GameObject tile = f_Object("Tile", 0, 0, 0, null, "latter");
		tile.isPrefab = true;
		tile.transform.localScale = new Vector3(0.3f, 0.3f, 1);
		C_Letter letter = tile.AddComponent<C_Letter>();
		letter.msr_LatterSprite = f_Sprite(tile, null);
		// The tile's scale of 0.3 multiplies the box size of 0.3, so the hit area is 0.09 world
		// units on each side.
		f_Box(tile, true, 0.3f);
		puzzle.ms_LetterPref = tile;

		GameObject slot = f_Object("Slot", 0, 0);
		slot.isPrefab = true;
		slot.transform.localScale = new Vector3(0.28f, 0.28f, 1);
		C_LatterPanel place = slot.AddComponent<C_LatterPanel>();
		place.msr_SpriteRenderer = f_Sprite(slot, "slot");
		place.msr_LatterSprtRenderer = f_Sprite(f_Object("SlotLetter", 0, 0, -0.1f, slot), null);
		// The halo is a child behind the slot at z 0.1 and starts inactive.
		place.ms_Oreol = f_Object("Halo", 0, 0, 0.1f, slot);
		f_Sprite(place.ms_Oreol, "halo");
		place.ms_Oreol.SetActive(false);
		puzzle.ms_LetterPlacePrefab = slot;

		f_Evdavio();
		f_Pause();
	}

	static void f_FlyPuzzle()
	{
		f_Camera();
		GameObject game = f_Object("ParaLatter", 0, 0);
		game.AddComponent<AudioSource>();
		C_ParaLatter para = game.AddComponent<C_ParaLatter>();
		para.ms_paraLetter = game;
		para.mc_Transcription = f_Transcription();
		para.mc_sound = f_Sound(f_Object("Sound", 0, 0));
		para.mc_LoadData = f_LoadData(para.mc_Transcription, para.mc_sound);
		para.mc_LoadData.mc_para = para;
		GameObject prompt = f_Object("Prompt", 0, 0);
		prompt.AddComponent<AudioSource>();
		para.mc_prompt = prompt.AddComponent<C_Prompt>();
		para.mc_prompt.m_anCurve = f_Curve(0, 1, 0.5f, 1.3f, 1, 1);
		// A one-second clip, 8000 samples at this rate.
		para.ms_VoiseDeadTime = f_Clip("find_pair", 1);
		para.ml_infoSound = new List<AudioClip> { f_Clip("well_done") };
		// The pool at y -2 is below the view.
		para.ms_latterPool = f_Object("Pool", 0, -2);
		// x = -1.2 + (i % 4) × 0.8, giving -1.2, -0.4, 0.4 and 1.2. The first four positions are
		// at y 0.4 and the last four at -0.4.
		for (int i = 0; i < 8; i++) para.ml_TransformLatter.Add(f_Object("Pos" + i, -1.2f + i % 4 * 0.8f, i < 4 ? 0.4f : -0.4f).transform);

		GameObject letter = f_Object("PairLetter", 0, 0, 0, null, "latter");
		letter.isPrefab = true;
		letter.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		c_pLetter pLetter = letter.AddComponent<c_pLetter>();
		pLetter.msr_SpriteRenderer = f_Sprite(letter, null);
		// The box of 0.5 on a scale of 0.2 gives a hit area of 0.1 world units, and it starts
		// disabled.
		f_Box(letter, false, 0.5f);
		pLetter.m_anCurve = f_Curve(0, 1, 0.3f, 1.3f, 0.6f, 0.8f, 1, 1);
		para.ms_letterPref = letter;

		f_Evdavio();
		f_Pause();
	}
}

/*
 * Runs the word-learning scene. Start loads the sprites for the chosen language, builds the
 * transcription lookup, schedules m_bubbleCount bubbles and sets the first task. Each click
 * raycasts for a bubble, plays its word sound and compares its id with the panel id: a match
 * counts and sends the bubble to the panel, and anything else blinks it away. Bubbles are never
 * destroyed here; C_BubleWord returns them to f_NewBuble, which re-rolls their content and spawn
 * x. After 3 to 5 matches, f_NewTask draws the next target from a pool that is refilled only when
 * it is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;



public class C_LearnWord : MonoBehaviour 
{
	// Raycast =
	Ray m_ray;
	RaycastHit m_RayCastHit;

	// scene prefab =
	public GameObject ms_prefBubles;
	public GameObject ms_LearnWord;
	public GameObject ms_Bubles;
	public c_wordTranscription mc_transcription;
	public C_LoadDataLearnWord mc_LoadData;
	public c_LeanPanel mc_learnPanel;
	public C_Sound mc_sound;
	public BoxCollider ms_SceneColl;

	//v------------------- TaskSheme =
	private int      m_TaskCount;
	/// <summary>
	/// Matches in the current task; compared with m_TaskCount in f_NewTask and reset to 0 when a
	/// new task starts.
	/// </summary>
	[HideInInspector]
	public  int      m_TaskCurentCount;
	public AudioClip m_StartTask;
	[HideInInspector]
	public AudioClip m_GameTask;

	//v----------- Bubble config sheme =
	public int   m_bubbleCount;
	public float m_flySpeed;

	//v------- Sprite Lists
	public List<Sprite> ml_bubleSprite = new List<Sprite>();
	//===============
	public List<Sprite> ml_WordSprite = new List<Sprite>();
	/// <summary>
	/// Targets not yet shown in this round: f_SetTask removes each pick and refills the pool from
	/// ml_WordSprite once it is empty, so no target repeats before all have appeared.
	/// </summary>
	public List<Sprite> ml_WordSpriteClone = new List<Sprite>();
	public List<Sprite> mlEmptyBuble = new List<Sprite>();

	// ================
	[HideInInspector]
	public List<C_BubleWord> ml_bubbles = new List<C_BubleWord>();
	private float m_time;

	/// <summary>
	/// World x of the screen's left edge; -m_left serves as the right edge, so spawn x stays
	/// symmetric around 0.
	/// </summary>
	private float m_left;
	private float m_lastPosX;

	//=================== Start =
	void Start()
	{
		//==============
		f_loadData();

		// ================== 
		mc_transcription.f_Start();

		//get pos last bubble Pos x;
		m_lastPosX = 0;
		// get left border;
		m_left = Camera.main.ScreenToWorldPoint(Vector3.zero).x;

		// Each call gets its own random delay of 1 to 2 seconds, so the first bubbles appear
		// staggered.
		for(int i=0; i<m_bubbleCount;i++)
		{
			Invoke("f_InitStartBuble", Random.Range(1f,2f));
		}

		// The transcription lookup filled above must exist before f_SetTask below, which fetches
		// the target's clip from it.
		mc_sound.f_Start();
		mc_sound.f_PlayOnStart(m_StartTask);

		// start task
		f_SetTask();


		AudioSource[] audios = GetComponents<AudioSource>();
		foreach (AudioSource audio in audios) 
		{
			// Every AudioSource on this object follows the global sound toggle.
			audio.enabled = AudioToggle.soundOn;
		}

		Invoke("ShowBanner", 2f);

	}
	// update =
	void Update()
	{
		f_Click();
		mc_learnPanel.f_RotateOreol();
	}

	void ShowBanner(){
		ManagerGoogle.Instance.ShowSmallBanner();
	}
		

	// =
	private void f_InitStartBuble()
	{ //random end sprite ?? only (int.parse(name)) end of sprite if (bubble)

		int   rndName     = f_setWordSpriteNum();
		Sprite rndSprite   = ml_WordSprite[rndName];

		// This index is also used for mlEmptyBuble, so that list needs at least as many entries as
		// ml_bubleSprite.
		int rndSpriteBuble = Random.Range(0,ml_bubleSprite.Count);
		GameObject go      = Instantiate(ms_prefBubles,
		                                 ms_Bubles.transform.position,
		                                 Quaternion.identity) as GameObject;
		go.transform.parent= ms_Bubles.transform;

		// Integer Random.Range excludes 2, so each first bubble is a word bubble or an empty one
		// with about even odds.
		int rndType =Random.Range(0,2);
		// start word Buble
		if(rndType == 0)
		{
			ml_bubbles.Add(go.GetComponent<C_BubleWord>().f_Start(1,
			                                                      ml_bubleSprite[rndSpriteBuble],
			                                                      rndSprite,
			                                                      rndSprite.name,
			                                                      m_flySpeed,
			                                                      f_setPosXRandom(),
			                                                      this));
		}

		// start Empty Buble
		if(rndType == 1)
		{
			ml_bubbles.Add( go.GetComponent<C_BubleWord>().f_Start(0,
			                                                       mlEmptyBuble[rndSpriteBuble],
			                                                       null,
			                                                       "-1",
			                                                       m_flySpeed,
			                                                       f_setPosXRandom(),
			                                                       this));
		}
	}

	//v----------------- Clicked on buble =
	private void f_Click()
	{
		// Leaves for the main menu only while the learn-word object is active; clearing
		// ml_WordSprite first also stops f_NewBuble from refilling bubbles.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(ms_LearnWord.activeSelf )
			{
				f_Erase();
				ManagerGoogle.Instance.ShowFullscreenBanner();
				SceneManager.LoadScene("MainMenu");
			}
		}


		if(Input.GetMouseButtonDown(0))
		{
			m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(m_ray, out m_RayCastHit, 50))
			{
				if(m_RayCastHit.collider.CompareTag("bubble"))
				{
					// The collider's object name is the id text set by C_BubleWord.f_Start, so the
					// word sound plays before the answer is judged.
					mc_transcription.f_playSound(int.Parse(m_RayCastHit.collider.name));
					f_TaskTrue(m_RayCastHit.collider.GetComponent<C_BubleWord>().f_getID(),
						m_RayCastHit.collider.GetComponent<C_BubleWord>());
				}
			}
		}
	}

	// v--------------- TRUE or FALSE =
	private void f_TaskTrue(int _task, C_BubleWord _bubble)
	{
		// A hit counts only when the bubble id equals the panel id, e.g. both 10007.
		if(_task == mc_learnPanel.f_GetID())
		{
			m_TaskCurentCount++;

			//interpol to panel
			_bubble.f_SetToPanel(mc_learnPanel.f_getPosition());
			return;
		}
		else
		{
			// Empty bubbles carry id -1 and vanish without the wrong-answer sound.
			if(_task!=-1)
			{
				mc_sound.f_PlayUnCompliment();
			}
			_bubble.f_animDestroy();
			return;
		}
	}

	public void f_NewTask()
	{
		// Each bubble calls this when it reaches the panel; with m_TaskCount 4, the fourth arrival
		// starts a new task and resets the count.
		if(m_TaskCurentCount >= m_TaskCount)
		{
			f_SetTask();
			m_TaskCurentCount = 0;
		}
	}
	
	// v------------------------ Task count 3/4,5
	private void f_SetTask()
	{
		// generator NewCount Task
		m_TaskCount = Random.Range(3,6);

		if(ml_WordSpriteClone.Count == 0)
		{
			ml_WordSpriteClone = new List<Sprite>(ml_WordSprite);
		}
		
		// Sprite names must be integer text, since the same parsed name becomes the panel id and
		// the key for the target's sound.
		int rndName     = Random.Range(0,ml_WordSpriteClone.Count);

		//set panel and sprite
		mc_learnPanel.f_Start(ml_WordSpriteClone[rndName], int.Parse(ml_WordSpriteClone[rndName].name));

		// add new audioClip; batton compliment;
		mc_sound.f_PlayLearnLetterTask(m_GameTask,mc_transcription.f_getAuClip
			(int.Parse(ml_WordSpriteClone[rndName].name)));

		//clurrent
		ml_WordSpriteClone.RemoveAt(rndName);
	}

	private void f_Erase()
	{
		ml_bubbles.Clear();
		mc_transcription.ml_letter.Clear();
		mc_transcription.ml_letter.Clear();
		ml_WordSprite.Clear();
	}

	//v--------- Generate buble =
	public void f_NewBuble(GameObject _bubl)
	{

		// With ml_WordSprite empty, a recycled bubble is left unchanged.
		if(ml_WordSprite.Count > 0)
		{
			// generate/catch random sprite letter + parse(_spritee.name);
			// rnd sprite from list letter; 0-letter/1-emptyBuble; 
			int rndtype = Random.Range(0,3);
			// Cases 0 and 1 build the same word bubble, so a recycled bubble carries a word two
			// times in three and is empty one time in three.
			if(rndtype == 0)
			{
				int   rndName     = f_setWordSpriteNum();
				Sprite rndSprite   = ml_WordSprite[rndName];

				// new word buble
				_bubl.GetComponent<C_BubleWord>().f_Start(1,
				                                          ml_bubleSprite[f_setBubleSpriteNum()],
				                                          rndSprite,
				                                          rndSprite.name,
				                                          m_flySpeed,
				                                          f_setPosXRandom(),
				                                          this);
			}
			else if(rndtype == 1)
			{
				int   rndName     = f_setWordSpriteNum();
				Sprite rndSprite   = ml_WordSprite[rndName];

				// new word buble
				_bubl.GetComponent<C_BubleWord>().f_Start(1,
				                                          ml_bubleSprite[f_setBubleSpriteNum()],
				                                          rndSprite,
				                                          rndSprite.name,
				                                          m_flySpeed,
				                                          f_setPosXRandom(),
				                                          this);
			}
			else if(rndtype == 2)
			{
				// new empty buble
				_bubl.GetComponent<C_BubleWord>().f_Start(0,
				                                          mlEmptyBuble[f_setBubleSpriteNum()],
				                                          null,
				                                          "-1",
				                                          m_flySpeed,
				                                          f_setPosXRandom(),
				                                          this);
			}
		}
	}

	//v--------- bubble positions(x) = 
	private Vector3 f_setPosXRandom()
	{
		// With m_left = -3 and a last x of 1.0, a draw of 1.1 is within 0.3 and moves to 1.5; a
		// draw of 2.9 after 2.8 becomes 3.3, which is past 3, so it is clamped to 2.75.
		float rndPos = Random.Range(m_left, -m_left);

		// if m_lastPosX = -+ & rndPos distance < 0.3
		if(rndPos>0 && m_lastPosX>0)
		{
			if(Mathf.Abs(rndPos - m_lastPosX)<0.3f)
			{
				rndPos +=0.4f;
				//if rndPos now > -left, += -0.5
				if(rndPos>(-m_left))
				{
					rndPos = -m_left-0.25f;
				}
			}
		}
		else if(rndPos<0 && m_lastPosX<0)
		{
			// The mirror case on the left pushes the draw 0.4 further left and clamps it 0.25
			// inside m_left; a draw of exactly 0 is never adjusted.
			if(Mathf.Abs(rndPos - m_lastPosX)<0.3f)
			{
				rndPos -=0.4f;
				//if rndPos now > -left, += -0.5
				if(rndPos<(m_left))
				{
					rndPos = m_left+0.25f;
				}
			}
		}

		//set m_rndPos up now;
		m_lastPosX = rndPos;

		// generate new pos in game scene;
		return new Vector3(rndPos, ms_Bubles.transform.position.y, ms_Bubles.transform.position.z);
	}
	/// <summary>
	/// Also used to index mlEmptyBuble, so both sprite lists are read with this same range.
	/// </summary>
	private int f_setBubleSpriteNum()
	{
		return Random.Range(0,ml_bubleSprite.Count);
	}
	// v-------- get WordSpriteNum from _prompt random bubble =
	private int f_setWordSpriteNum()
	{
		int rndName = 0;

		// rndBubble to word, or completly a word;
		int rndType = Random.Range(0,3);
		//if rndType = 0 - completly word/ if type 1/2 - other to prompt/
		if(rndType==0)
		{
			rndName	= Random.Range(0,ml_WordSprite.Count);
			
		}
		else if(rndType==1)
		{
			rndName = int.Parse(mc_learnPanel.f_GetID().ToString().Substring(3,2));
		}
		else if(rndType == 2)
		{
			rndName = int.Parse(mc_learnPanel.f_GetID().ToString().Substring(3,2));
		}
		
		return rndName;
	}

	// v------------- Loading Data =
	private void f_loadData()
	{
		// сheck_word_sprite = current lenguage
		mc_LoadData.f_loadSpriteLang(c_StartManu.checkFlag, 1);
	}

	/// <summary>
	/// 0 enables the scene collider, 1 disables it, and any other value leaves it unchanged.
	/// </summary>
	public void f_SceneCollSwitch(int _switch)
	{
		if(_switch==0)
		{
			ms_SceneColl.enabled = true;
		}
		else if(_switch==1)
		{
			ms_SceneColl.enabled = false;
		}
	}
}

/*
 * Runs a word-building puzzle: a task picture is drawn from a working pool, its sprite name is
 * split on dots into letter indices, and one target slot and one draggable letter are spawned for
 * each index. Each frame f_Click raycasts for a touched letter, makes its matching empty slots
 * blink, drags it, and on release snaps it into the nearest matching free slot in reach before
 * checking whether every letter is placed. A full board starts a coroutine that plays praise, a
 * collect clip and the word's own clip, then hands both panels to c_move for the closing move.
 * ml_letterPanel and ml_letter are rebuilt together by f_initLevel and read by all the input
 * handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class C_Puzzle : MonoBehaviour {

	public AudioSource mau_SecondSourse;
	public C_LoadDataLearnWord mc_loaddata;
	C_Letter mc_letter;
	public c_move mc_move;
	public c_wordTranscription mc_Transcription;			

	public List<AnimationCurve> ml_anCurve = new List<AnimationCurve>();
	public List<Sprite> ml_TaskSprte = new List<Sprite>();
	/// <summary>
	/// Working pool of task sprites not yet shown; it is refilled from ml_TaskSprte only when
	/// empty, so a picture is not drawn again until the pool runs out.
	/// </summary>
	List<Sprite> ml_TaskSprteClone = new List<Sprite>(); 
	public List<Sprite> ml_letterSprite = new List<Sprite>();
	public List<Transform> ml_letterPos = new List<Transform>();
	public List<AudioClip> ml_TaskSound = new List<AudioClip>();
	private List<C_LatterPanel> ml_letterPanel = new List<C_LatterPanel>();
	private List<C_Letter> ml_letter = new List<C_Letter>();
	/// <summary>
	/// Maps each task sprite name to the clip at the same position in ml_TaskSound; it is filled in
	/// Start and read by the victory coroutine to speak the finished word. A duplicate sprite name
	/// keeps the later clip.
	/// </summary>
	private Dictionary<string, AudioClip> md_TaskSound = new Dictionary<string, AudioClip>();

	public C_Sound mc_sound;
	public GameObject ms_LetterPref;
	public GameObject ms_LetterPlacePrefab;
	public GameObject ms_TaskPanel;
	public GameObject ms_GameScene;
	public SpriteRenderer msr_TaskSprite;
	public GameObject ms_LetterPanel;
	public AudioClip m_startTaskSound;									
	string[] m_splitArray;
	int rndTask;
	public string m_wordTask;
	int[] mAr_latter; 


	public AudioClip m_YouCollect;
	public AnimationCurve m_anCurve1;
	public AnimationCurve m_anCurve2;
	public AnimationCurve m_anCurve3;

	[HideInInspector]
	public bool 		m_IsDeadTimeStart;
	private float 		timer;
	void Start ()
	{
		m_IsDeadTimeStart=true;
		ml_anCurve.Add (m_anCurve1);
		ml_anCurve.Add (m_anCurve2);
		ml_anCurve.Add (m_anCurve3);

		mc_loaddata.f_loadSpriteLang (c_StartManu.checkFlag, 0);
		print (ml_TaskSprte.Count);

		for (int i = 0; i < ml_TaskSprte.Count; i++) {
			// Pairing is by position, so ml_TaskSound must hold at least as many clips as
			// ml_TaskSprte has sprites.
			md_TaskSound [ml_TaskSprte [i].name] = ml_TaskSound [i];
		}
		
		mc_sound.f_Start ();
		mc_sound.f_PlayOnStart (m_startTaskSound);						
		f_initLevel ();

        mc_Transcription.f_Start ();
		
		// Every AudioSource on this object follows the global sound toggle, which is read once
		// here at start.
		AudioSource[] audios = GetComponents<AudioSource> ();
		
		foreach(var audio in audios)
		{
			audio.enabled = AudioToggle.soundOn;
		}

        Invoke("ShowBanner", 2f);
    }

    private void ShowBanner()
    {
        ManagerGoogle.Instance.ShowSmallBanner();
    }

    void Update ()
	{		
		f_Click ();

        
        timer += Time.deltaTime;
		if (timer > 5)
		{
			// Every 5 seconds of accumulated frame time the "Evdavio" object gets the jump trigger;
			// the lookup by name runs each time and expects that object to exist with an Animator.
			GameObject.Find ("Evdavio").GetComponent<Animator> ().SetTrigger ("jump");
			timer = 0;
		}
	} 

	void f_Click ()
	{
		// Escape leaves for the main menu only while the game scene object is active, and the
		// fullscreen banner is requested first.
		if (Input.GetKeyDown (KeyCode.Escape) && ms_GameScene.activeSelf == true) {

            ManagerGoogle.Instance.ShowFullscreenBanner();
            SceneManager.LoadScene ("MainMenu");
		}

		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// Only colliders within 50 units and tagged "latter" are picked. The result of
			// f_ScaleUp becomes the held letter; a null result means nothing is held, so the drag
			// and release branches below are skipped.
			if (Physics.Raycast (ray, out hit, 50)) {
				if (hit.collider.CompareTag ("latter")) {
					mc_letter = hit.collider.GetComponent <C_Letter> ().f_ScaleUp ();
					if (mc_letter != null) f_whereIsMyPlace (mc_letter.s_index,true);
				} 
			}
		}

		if (Input.GetMouseButton (0) && mc_letter != null) {
			mc_letter.f_Move ();
		}

		// Order on release matters: blinking stops, the placement test reads mc_letter, the
		// victory check sees the new placement, and only then is the held letter cleared.
		if (Input.GetMouseButtonUp (0) && mc_letter != null) {
			f_whereIsMyPlace (mc_letter.s_index,false);
			f_canIstateInMyPlace (mc_letter.s_index);
			f_isVictory ();
			mc_letter = null;	
		}		
	}
	///Проверка на победу
	public void f_isVictory ()
	{
		// Counts letters whose m_SetInTrue flag is set; victory needs every one, so with an empty
		// letter list the counts meet at zero.
		int _par = 0;
		for (int i = 0; i < ml_letter.Count; i++) {
			if (ml_letter [i].m_SetInTrue)
				_par++;			
		}
		if (_par == ml_letter.Count) {
			StartCoroutine (_victorySound ());
		}
	}

	void f_canIstateInMyPlace (int _index)
	{
		// Gathers each slot that wants this letter index, is still empty and lies within 1.4 units
		// of the held letter. A word can repeat a letter, so several slots may qualify; with
		// candidates at 0.9 and 1.2 units, the slot at 0.9 is chosen.
		Vector3 _dest; 
		List<C_Max> _listMax = new List<C_Max>();
		for (int i = 0; i < ml_letterPanel.Count; i++) {
			if (ml_letterPanel [i].s_index == _index && !ml_letterPanel [i].s_SetInTrue) {
				_dest = ml_letterPanel [i].transform.position;
				if (Vector3.Distance (_dest, mc_letter.transform.position) < 1.4f) {
					_listMax.Add (new C_Max () {
						s_ind = i,
						s_dest = _dest,
						s_distance = Vector3.Distance (_dest, mc_letter.transform.position)
					});
				}
			}
		}
		if (_listMax.Count > 0) {
			float _min = float.MaxValue;
			int _mInd=0;
			Vector3 _mDest = Vector3.zero;
			for (int j = 0; j < _listMax.Count; j++) {
				// This keeps the nearest candidate inside the radius.
				if (_listMax [j].s_distance < _min) {
					_min = _listMax [j].s_distance;
					_mInd = _listMax [j].s_ind;
					_mDest = _listMax [j].s_dest;
				}
			}

			// A successful drop plays the sound for this index, snaps the letter onto the slot and
			// marks the slot filled, so no second letter can take it.
			mc_Transcription.f_playSound (_index);
			mc_letter.f_IsInPlace (true, _mDest, ml_letterPanel [_mInd].f_GetLatterPanel ());
			ml_letterPanel [_mInd].s_SetInTrue = true;
		} else {
			// Outside every matching radius the letter is told it has no place, with a zero
			// position and no panel.
			mc_letter.f_IsInPlace (false, Vector3.zero, null);
		}
	}

	void f_whereIsMyPlace (int _latterIndex,bool _isBlink)
	{
		// Turns blinking on or off for all still-empty slots matching the letter index; filled
		// slots are left alone.
		for (int i = 0; i < ml_letterPanel.Count; i++) {
			if (ml_letterPanel [i].s_index == _latterIndex && !ml_letterPanel [i].s_SetInTrue) {
				ml_letterPanel [i].f_Blink (40f,_isBlink);
			} 
		}
	}


					

	public void f_initLevel ()
	{

        print("1==========");
        // The pool is filled on the first level and again whenever it has been used up.
        if (ml_TaskSprteClone.Count==0)
		{
			ml_TaskSprteClone = new List<Sprite> (ml_TaskSprte);			
		}		

		mc_move.f_MoveInStartPos (ms_TaskPanel.transform, ms_LetterPanel.transform);						

		rndTask = Random.Range (0, ml_TaskSprteClone.Count);
		m_wordTask = ml_TaskSprteClone [rndTask].name;
		f_convertName (m_wordTask);
		
		print(m_splitArray.Length);
		// Words of 8 or more letters are redrawn until one with at most 6 letters turns up; a word
		// that is too long leaves the pool, which refills when it runs empty.
		if (m_splitArray.Length >=8) {

			print ("kostul");
			do{
					ml_TaskSprteClone.RemoveAt (rndTask);
					if (ml_TaskSprteClone.Count==0)
						ml_TaskSprteClone = new List<Sprite> (ml_TaskSprte);
					rndTask = Random.Range (0, ml_TaskSprteClone.Count);
					m_wordTask = ml_TaskSprteClone [rndTask].name;
					f_convertName (m_wordTask);
			}while(m_splitArray.Length >=7);
				
		}
		print(m_splitArray.Length);

		print (m_wordTask);
						
		
		// The shown sprite leaves the pool after use, so a refill happens only once the pool is
		// empty.
		msr_TaskSprite.sprite = ml_TaskSprteClone [rndTask];
		ml_TaskSprteClone.RemoveAt (rndTask);
						
		// Slots are 0.3 units apart and centred on the letter panel: for 4 letters the first
		// offset is 4 × -0.15 + 0.15 = -0.45, giving -0.45, -0.15, 0.15 and 0.45.
		float _firstSlotX = m_splitArray.Length * (-0.15f) + 0.15f;
		ml_letterPanel.Clear ();
		ml_letter.Clear ();		
		for (int i = 0; i < m_splitArray.Length; i++) {
			GameObject _g_letterPanel = Instantiate (ms_LetterPlacePrefab, new Vector3 (_firstSlotX + 0.3f * i + ms_LetterPanel.transform.position.x, ms_LetterPanel.transform.position.y, ms_LetterPanel.transform.position.z), Quaternion.identity) as GameObject;
			_g_letterPanel.transform.parent = ms_LetterPanel.transform;			
			// Each part of the split name must parse as an integer that indexes ml_letterSprite,
			// and ml_letterPos needs one entry per letter, because letter i starts at position i.
			ml_letterPanel.Add (_g_letterPanel.GetComponent<C_LatterPanel> ().f_Start(m_splitArray[i],int.Parse(m_splitArray[i])));
			GameObject _g_letter = Instantiate (ms_LetterPref, ml_letterPos [i].position, Quaternion.identity) as GameObject;
			// Each letter gets a random curve from ml_anCurve and a reference back to this puzzle.
			ml_letter.Add (_g_letter.GetComponent<C_Letter> ().f_Start (ml_letterSprite [int.Parse (m_splitArray [i])], m_splitArray [i],int.Parse (m_splitArray [i]),ml_letterPos [i].position,ml_anCurve[Random.Range(0,ml_anCurve.Count)],this));
												
		}

		
	}
	/// Конвертировать дату инициализации в массив интов
	void f_convertName (string _spriteName)
	{		
		// A name such as "3.0.12" becomes "3", "0" and "12"; empty parts are kept, so a doubled or
		// trailing dot yields an empty entry that int.Parse rejects later.
		m_splitArray = _spriteName.Split (new string[]{"."},System.StringSplitOptions.None);		
	}
	/// debug
	public void f_Erase ()
	{
		// Destroys slots and letters in pairs by the same index, which depends on f_initLevel
		// having built the two lists together; the lists themselves are not cleared here.
		for (int i = 0; i < ml_letterPanel.Count; i++) {
			Destroy (ml_letterPanel[i].gameObject);
			Destroy (ml_letter[i].gameObject);
		}
		
	}
	IEnumerator _victorySound ()
	{
		// Sequence: wait 1 s, play a compliment through C_Sound, wait the length of this object's
		// current clip, play m_YouCollect, then the task word's clip, wait 1 s and start the end
		// move. Each while loop runs its body once.
		bool _isWorked = true;
		yield return new WaitForSeconds (1);
		mc_sound.f_PlayCompliments ();
		yield return new WaitForSeconds (GetComponent<AudioSource> ().clip.length);
		GetComponent<AudioSource> ().clip = m_YouCollect;
		while (_isWorked) {
			GetComponent<AudioSource> ().Play ();
			yield return new WaitForSeconds (GetComponent<AudioSource> ().clip.length);
			_isWorked = false;
		}
		// The lookup needs m_wordTask as a key, which holds because the task sprite was drawn from
		// copies of ml_TaskSprte.
		GetComponent<AudioSource> ().clip = md_TaskSound [m_wordTask];
		_isWorked = true;
		while (_isWorked) {
			GetComponent<AudioSource> ().Play ();
			yield return new WaitForSeconds (GetComponent<AudioSource> ().clip.length);
			_isWorked = false;
		}
		yield return new WaitForSeconds (1);
		
		mc_move.f_PuzzleEndObjectMove (ms_TaskPanel.transform, ms_LetterPanel.transform, this);
		yield return null;
	}



}

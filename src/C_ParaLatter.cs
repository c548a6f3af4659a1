/*
 * Runs a pairs game: letter tiles, two per sprite, are laid on shuffled spots, and the player taps
 * one tile and then another. Each frame Update first checks whether every tile has flown out,
 * which re-deals the same tiles with new sprites, then handles taps and the idle timer. f_Click
 * keeps the first tap in m_latterTmp; a second tap on a same-named tile sends both off, while a
 * different name shrinks the first back. After 20 idle seconds the prompt is given the tiles of
 * one unmatched name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class C_ParaLatter : MonoBehaviour {

    Ray m_Ray;
    RaycastHit m_RayCastHit;

	public List<Transform> ml_TransformLatter = new List<Transform>();
	List<Transform> ml_TransformLatterClone = new List<Transform>();

	public List<Sprite> ml_LatterSprite = new List<Sprite>();
	List<Sprite>		ml_LatterSpriteClone = new List<Sprite>();
	
	public GameObject ms_letterPref;
	public GameObject ms_latterPool;
    public GameObject ms_paraLetter;
	
	public C_LoadDataLearnWord	mc_LoadData;
	public c_wordTranscription	mc_Transcription;
	public C_Prompt				mc_prompt;
	public C_Sound				mc_sound;
	
	c_pLetter m_latterTmp;
	
	List<c_pLetter>ml_Letter = new List<c_pLetter>();
	List<c_pLetter> ml_LetterDeadTime = new List<c_pLetter>();
	public AudioClip			ms_VoiseDeadTime;
	
	public List<AudioClip>	ml_infoSound = new List<AudioClip>();
	
	public int m_letterCount;
	int m_SetLetterCount;
	int m_complimentCount;
	float m_deadTime;
	
	[HideInInspector]
	public bool m_IsDeadTimeStart;
	
	public AudioClip m_startTaskSound;

	void Start ()
	{
		m_IsDeadTimeStart = true;

		f_loadData();
		mc_Transcription.f_Start ();
		f_StartInitLevel();

		m_letterCount = 0;

		mc_sound.f_Start();

		mc_sound.f_PlayOnStart(m_startTaskSound);
		m_complimentCount = 0;

        AudioSource[] ar =  GetComponents<AudioSource>();

        foreach (var a in ar)
        {
            // Each AudioSource on this object follows the global AudioToggle.soundOn flag.
            a.enabled = AudioToggle.soundOn;
        }

        Invoke("ShowBanner", 2.0f);
	}


	#region Update
	
	void Update()
	{
		f_isLevelOver ();
		f_Click ();
        f_StartDeadTime();

        // Every 5 seconds the object named Evdavio gets the jump trigger; the timer is reset to
        // zero, so leftover time is dropped.
        timer += Time.deltaTime;
        if (timer > 5f)
        {
            GameObject.Find("Evdavio").GetComponent<Animator>().SetTrigger("jump");
            timer = 0f;
        }
	}
    float timer;
    void ShowBanner() { ManagerGoogle.Instance.ShowSmallBanner(); }
    #endregion

    #region Mechanics
    void f_Click()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && ms_paraLetter.activeSelf)
        {
            ManagerGoogle.Instance.ShowFullscreenBanner();
            SceneManager.LoadScene("MainMenu");
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Picked again on every press, before the raycast, so the hint list matches the
            // current board.
            f_GetListParalatterToDeadTime();

            m_Ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            
            if (Physics.Raycast(m_Ray, out m_RayCastHit, 50f))
            {
                if (m_RayCastHit.collider.CompareTag("latter"))
                {
                    m_deadTime = 0f;

                    if (m_SetLetterCount == 0)
                    {
                        m_RayCastHit.collider.GetComponent<c_pLetter>().f_ReSceleWhenChoise(0);
                        m_latterTmp = m_RayCastHit.collider.GetComponent<c_pLetter>().f_getLetter();
                        // Tile names are parsed as integers, so sprite names must be numeric.
                        mc_Transcription.f_playSound(int.Parse(m_RayCastHit.collider.name));

                        m_SetLetterCount++;
                    }
                    else if (m_SetLetterCount == 1)
                    {
                        // Pairs match on GameObject name, which f_Start sets to the sprite name.
                        // The first tile's collider is off while it is selected, so tapping it
                        // again does not count as the second tap.
                        if (m_latterTmp.name == m_RayCastHit.collider.name)
                        {
                            m_latterTmp.f_flyOut();
                            m_RayCastHit.collider.GetComponent<c_pLetter>().f_flyOut();
                            m_latterTmp = null;
                            m_SetLetterCount = 0;

                            GetComponent<AudioSource>().clip = ml_infoSound[0];

                            // Integer Random.Range excludes the max, so the value is 0 or 1: an
                            // even chance of the info sound or a compliment.
                            m_complimentCount = Random.Range(0, 2);

                            if (m_complimentCount == 0)
                            {
                                if (GetComponent<AudioSource>().isPlaying)
                                {
                                    GetComponent<AudioSource>().Stop();
                                }
                                GetComponent<AudioSource>().Play();
                            }
                            else
                            {
                                mc_sound.f_PlayCompliments();
                            }
                        }
                        else if (m_latterTmp.name != m_RayCastHit.collider.name)
                        {
                            m_latterTmp.f_ReSceleWhenChoise(1);
                            m_latterTmp = null;
                            m_SetLetterCount = 0;

                            mc_sound.f_PlayUnCompliment();
                        }
                    }
                }
            }
        }
    }
	
	void f_loadData()
	{
		mc_LoadData.f_loadSpriteLang (c_StartManu.checkFlag,2);
	}
	
	void f_StartInitLevel()
	{
		ml_TransformLatterClone = new List<Transform>(ml_TransformLatter);
		ml_LatterSpriteClone = new List<Sprite>(ml_LatterSprite);

		// A new sprite is drawn on every second tile, so tiles 0 and 1 share one sprite, 2 and 3
		// the next, and so on, while positions come from f_RandomPosition so pairs land apart.
		int counter = 0;
		Sprite sprite = null;

		for(int i = 0;i<ml_TransformLatter.Count;i++)
		{
			GameObject clone = Instantiate (ms_letterPref, ms_latterPool.transform.position, Quaternion.identity) as GameObject;
			clone.transform.parent = ms_latterPool.transform;
			
			if(counter == 0)
			{
				sprite = f_SetSprite();
			}
			counter++;
			
			if( counter == 2)
			{
				counter= 0;
			}
			
			ml_Letter.Add(clone.GetComponent <c_pLetter>().f_Start (sprite,sprite.name,f_RandomPosition(),this));
		}
	}
	
	void f_InitLevel()
	{	
		ml_TransformLatterClone.Clear();
		ml_TransformLatterClone = new List<Transform>(ml_TransformLatter);
		
		// Sprites are drawn without repeats until fewer than 9 remain, then the pool is refilled.
		if(ml_LatterSpriteClone.Count < 9)
		{
			ml_LatterSpriteClone.Clear();
			ml_LatterSpriteClone = new List<Sprite>(ml_LatterSprite);
		}
		
		int counter = 0;
		Sprite sprite = null;
		
		for(int i = 0;i<ml_Letter.Count;i++)
		{
			if(counter == 0)
			{
				sprite = f_SetSprite();
			}
			counter++;
			
			if( counter == 2)
			{
				counter= 0;
			}
			
			ml_Letter[i].f_Start(sprite,sprite.name,f_RandomPosition(),this);
		}
	}
	Sprite f_SetSprite()
	{
		int index = Random.Range(0,ml_LatterSpriteClone.Count);
		Sprite tmp = ml_LatterSpriteClone[index];
		ml_LatterSpriteClone.RemoveAt(index);
		return tmp;
	}
	
	void f_isLevelOver()
	{
		// Each tile raises m_letterCount at the end of its fly-out, so this fires once all tiles
		// are gone and resets the count before re-dealing.
		if (m_letterCount == ml_Letter.Count) 
		{
			m_letterCount = 0;
			
			f_InitLevel();
		}
	}
	
	Vector3 f_RandomPosition()
	{	
		// Removing the chosen spot gives each tile in a deal its own spot; the spot list needs at
		// least as many entries as there are tiles.
		int index = Random.Range(0,ml_TransformLatterClone.Count);
		Vector3 tmpVec = ml_TransformLatterClone[index].position;
		
		ml_TransformLatterClone.RemoveAt(index);
		
		return tmpVec;
	}
	
	void f_StartDeadTime()
	{
		if(m_IsDeadTimeStart)
		{
			m_deadTime += Time.deltaTime;
			
			// The timer switches itself off before prompting, so it fires once until
			// m_IsDeadTimeStart is set true again.
			if(m_deadTime > 20f)
			{			
				m_IsDeadTimeStart = false;	
				m_deadTime = 0f;
				
				f_GetListParalatterToDeadTime();
				
				mc_prompt.f_ParaPrompt(ml_LetterDeadTime,ms_VoiseDeadTime,true,this);			
			}
		}
	}
	
	void f_GetListParalatterToDeadTime()
	{
		ml_LetterDeadTime.Clear();
		
		bool isFound = false;
		int randomIndex = 0;
		// Loops forever if every letter is already chosen, so Update starts the next level first.
		while(!isFound)
		{
			randomIndex = Random.Range(0,ml_Letter.Count);
			
			if( !ml_Letter[randomIndex].isChousen)
			{ 
				isFound = true;
			}
		}
		c_pLetter randomLatter = ml_Letter[randomIndex];
		
		
		// Collects every tile sharing the chosen tile's name, the pair the prompt points at.
		for(int i = 0;i<ml_Letter.Count;i++)
		{
			if(ml_Letter[i].name == randomLatter.name)
			{
				ml_LetterDeadTime.Add(ml_Letter[i]);
			}
		}
    }
    #endregion
}

/*
 * Runs the start menu: it restores the saved language flag, turns taps into scene loads, button
 * effects and language changes, and plays the play-button animation that reveals the game buttons.
 * Start builds lookups between language enum values, their numbers and flag sprites. Update
 * follows the sound setting, handles taps and, once the animation has finished, plays a prompt on
 * one game button after half a second. The chosen language is kept in the static checkFlag and
 * saved as its number through C_DBLang.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class c_StartManu : MonoBehaviour {

    private Ray m_ray;
    private RaycastHit m_RayCastHit;

    
    /// <summary>
    /// Speed of the play animation: each sprite lasts 1/multilier seconds, and 0 never advances
    /// past the first sprite.
    /// </summary>
    public int multilier;

    public List<GameObject> ml_games=new List<GameObject> ();
    public GameObject ms_StartMenu;
    public GameObject ms_play;
    public GameObject ms_LearnLatter;
    public GameObject ms_Puzzle;
    public GameObject ms_FlyPuzle;
    public C_playMove mc_playMove;
    public C_LangPanelMove mc_langPanelMove;
    public C_Prompt mc_prompt;
    public C_RateUs mc_Rate;
    public AudioClip m_AudioClip;
    public AudioClip m_AudioClipPlay;
    public List<Sprite> ml_flags = new List<Sprite>();
    public List<Sprite> ml_playAnim = new List<Sprite>();

    public Dictionary<C_EnumsLang.LangFlag, Sprite> md_langFlag = new Dictionary<C_EnumsLang.LangFlag, Sprite>();
    /// <summary>
    /// md_lang and md_langObr cover exactly the values 0 to 7, in both directions.
    /// </summary>
    Dictionary<int, C_EnumsLang.LangFlag> md_lang = new Dictionary<int,C_EnumsLang.LangFlag>();
    Dictionary<C_EnumsLang.LangFlag,int> md_langObr = new Dictionary<C_EnumsLang.LangFlag, int>();

    public SpriteRenderer msr_play;
    public SpriteRenderer msr_ActivLangSpriteRender;
    public C_EnumsLang.LangFlag curent_flag;
    /// <summary>
    /// Static, so the choice lasts past scene loads and is what getCheckFlag returns.
    /// </summary>
    public static C_EnumsLang.LangFlag checkFlag;
    private float m_deadTime;
    [HideInInspector]
    public bool m_IsDeadTimeStart;
    /// <summary>
    /// Index of the game button that gets the next prompt; it runs through ml_games and wraps to 0.
    /// </summary>
    private int m_blinkCount;
    private buttonScale mc_buttonScale;
    private C_ButtonType mc_ButtonType;
    private bool isButtonPressed;
    

    void Start() {
        ManagerGoogle.Instance.HideSmallBanner();
        C_RateUs.f_setStartRate();
        // Gives the admob preference a default of 1 only when none is saved, so an existing value
        // is kept.
        if (!PlayerPrefs.HasKey("admob"))
        {
            PlayerPrefs.SetInt("admob", 1);
        }
        m_blinkCount = 0;
        m_deadTime = 0;
        m_IsDeadTimeStart = false;
        for (int i=0;i<ml_flags.Count;i++)
        {
            md_langFlag.Add((C_EnumsLang.LangFlag)i,ml_flags[i]);
        }for (int i=0;i<8;i++)
        {
            md_lang.Add(i,(C_EnumsLang.LangFlag)i);
            md_langObr.Add((C_EnumsLang.LangFlag)i,i);
        }
        #region checklang

        // A negative saved value means no language was chosen, so the inspector's curent_flag is
        // used; otherwise the saved number must be 0 to 7, or md_lang throws.
        if (C_DBLang.f_GetKey(C_DBLang.k_lang)<0)
        {
            checkFlag = curent_flag;
        }else
        {
            checkFlag = md_lang[C_DBLang.f_GetKey(C_DBLang.k_lang)];
        }
        msr_ActivLangSpriteRender.sprite = md_langFlag[checkFlag];
        #endregion
        mc_Rate.f_ShowAtempt();
    }
    void Update () {
        // Checked every frame, so the menu's audio follows the sound toggle while the menu is
        // open.
        GetComponent<AudioSource>().enabled = AudioToggle.soundOn;
        f_Click();
        f_StartDeadTime();
	}
    void f_StartDeadTime()
    {
        if (m_IsDeadTimeStart)
        {
            m_deadTime+=Time.deltaTime;
            // Half a second after the flag is set, one prompt plays and the flag is cleared, so
            // each setting of the flag gives one prompt.
            if (m_deadTime>0.5f)
            {
                m_IsDeadTimeStart = false;
                m_deadTime = 0;
                mc_prompt.f_PlayPrompt(ml_games[m_blinkCount],m_AudioClip,this);
                m_blinkCount++;
                if (m_blinkCount==ml_games.Count)
                {
                    m_blinkCount = 0;
                }
            }
        }
    }
    void f_Click()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Each tag is checked in turn; a collider has one tag, so at most one branch runs per
            // tap.
            if (Physics.Raycast(m_ray, out m_RayCastHit,50))
            {
                // The full-screen ad is shown before the scene load for each game button.
                if (m_RayCastHit.collider.CompareTag("flyPuzzle"))
                {
                    ManagerGoogle.Instance.ShowFullscreenBanner();
                    Application.LoadLevel("FlyPuzzle");
                }
                if (m_RayCastHit.collider.CompareTag("puzzle"))
                {
                    ManagerGoogle.Instance.ShowFullscreenBanner();
                    Application.LoadLevel("PuzzleScene");
                }
                if (m_RayCastHit.collider.CompareTag("learmWord"))
                {
                    ManagerGoogle.Instance.ShowFullscreenBanner();
                    Application.LoadLevel("gameLearnWord");
                }
                // Only the string overload of StopCoroutine stops a coroutine started by name, so
                // both calls use the name.
                if (m_RayCastHit.collider.CompareTag("play"))
                {
                    // A second tap restarts the one animation instead of running another beside it.
                    StopCoroutine("_playAnimation");
                    StartCoroutine("_playAnimation", multilier);
                }
                if (m_RayCastHit.collider.CompareTag("back"))
                {
                    m_RayCastHit.collider.GetComponent<buttonScale>().buttonClick();
                }
                if (m_RayCastHit.collider.CompareTag("site"))
                {
                    m_RayCastHit.collider.GetComponent<buttonScale>().buttonClick();
                    Application.OpenURL("http://www.kidsapps.example/");
                }
                if (m_RayCastHit.collider.CompareTag("money"))
                {
                    m_RayCastHit.collider.GetComponent<buttonScale>().buttonClick();
                }
                if (m_RayCastHit.collider.CompareTag("rate"))
                {
                    m_RayCastHit.collider.GetComponent<buttonScale>().buttonClick();
                    C_RateUs.f_SetKey(C_RateUs.k_RateButton,666);
                }
                if (m_RayCastHit.collider.CompareTag("ActivLang"))
                {
                    mc_langPanelMove.f_MoveOn();
                }
                if (m_RayCastHit.collider.CompareTag("LangSet"))
                {
                    checkFlag = m_RayCastHit.collider.GetComponent<C_ButtonType>().f_Click();
                    print(checkFlag);
                    msr_ActivLangSpriteRender.sprite = md_langFlag[m_RayCastHit.collider.GetComponent<C_ButtonType>().f_Click()];
                    mc_langPanelMove.f_MoveOff();
                    curent_flag = checkFlag;
                    // The language is saved as its number, the inverse of the md_lang lookup used
                    // in Start.
                    C_DBLang.f_SetKey(C_DBLang.k_lang,md_langObr[curent_flag]);
                }
            }
        }
    }

    public C_EnumsLang.LangFlag getCheckFlag()
    {
        return checkFlag;
    }

    IEnumerator _playAnimation(int _multilier)
    {
        GetComponent<AudioSource>().clip = m_AudioClipPlay;
        GetComponent<AudioSource>().Play();
        float time = 1;
        bool isEnded = false;
        int i = 0;
        while (!isEnded)
        {
            // With multilier 10 each sprite shows for 0.1 s, so eight sprites take 0.8 s.
            time -= Time.deltaTime* _multilier;
            msr_play.sprite = ml_playAnim[i];
            if (time <= 0)
            {
                time = 1;
                i++;
                if (i == ml_playAnim.Count)
                {
                    isEnded = true;
                }
            }
            yield return null;
        }
        // Once the last sprite has shown, the play button is hidden, the three game buttons appear
        // and the half-second prompt timer starts.
        ms_play.SetActive(false);
        ms_FlyPuzle.SetActive(true);
        ms_LearnLatter.SetActive(true);
        ms_Puzzle.SetActive(true);
        m_IsDeadTimeStart=true;
        yield return null;
    }
}

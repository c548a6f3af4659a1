/*
 * Brings a mascot out from time to time and sends it away again. While nothing is out, FixedUpdate
 * counts time; past ten seconds it picks at random either a raccoon peeking in at the right screen
 * edge, which animates at once, or a character sliding onto a placement point, which waits for a
 * tap. After _StartAnimation cycles the chosen sprites, the mascot slides back to m_lastPos and
 * the count restarts. m_isShow, the mascot's tag and the two positions are the state these steps
 * share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class C_FunnyAnimals : MonoBehaviour {
    private Ray m_ray;
    private RaycastHit m_RayCastHit;

    public GameObject ms_animalPref;
    public Transform ms_parent;

    public List<Transform> ml_animalPos=new List<Transform> ();

    private GameObject m_gm;
    /// <summary>
    /// Where the current appearance started; _Move(0) slides the mascot back here.
    /// </summary>
    private Vector3 m_lastPos;
    /// <summary>
    /// Visible spot that _Move(1) slides the mascot to when it appears.
    /// </summary>
    private Vector3 m_destPos;

    public AudioClip mau_laugh;
    public AudioClip mau_racoon;
    public AudioSource au_animal;

    private float m_TimeToShow;
    /// <summary>
    /// True from the start of an appearance until its animation ends; it pauses the ten-second
    /// count and is needed for a tap to count.
    /// </summary>
    private bool m_isShow;
    private bool m_isPlaySound;

    public List<Sprite> ml_Raccon = new List<Sprite>();
    public List<Sprite> ml_Boy=new List<Sprite> ();
    private List<List<Sprite>> ml_characters = new List<List<Sprite>>();
    private List<Sprite> ml_TempSprite = new List<Sprite> ();
    private int m_type;

    /// <summary>
    /// One mascot object is created and reused for every appearance. ml_characters is filled in
    /// order, so index 0 is the raccoon set and index 1 the boy set.
    /// </summary>
    void Start () {
        m_gm = Instantiate(ms_animalPref, new Vector3(0, -2, 0), Quaternion.identity) as GameObject;
        m_gm.transform.parent = ms_parent.transform;
        ml_characters.Add(ml_Raccon);
        ml_characters.Add(ml_Boy);
    }
    void FixedUpdate()
    {
        f_TimeToShow();
    }
    /// <summary>
    /// Input is read every frame, as a press lasts one frame and may fall between physics steps.
    /// </summary>
    void Update()
    {
        f_Click();
    }
    void f_Click()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out m_RayCastHit,50))
            {
                // Only a shown mascot answers a tap, once: the cleared tag ignores further taps
                // while it plays, and _Move gives it back as it slides off, after f_ResetTime.
                if (m_RayCastHit.collider.CompareTag("animal") && m_isShow)
                {
                    m_gm.tag = string.Empty;
                    f_StartAnimation(0,0);
                }
            }
        }
    }
    void f_StartAnimation(float _delay,int _type)
    {
        m_type = _type;
        StartCoroutine(_StartAnimation(_delay));
    }
    IEnumerator _StartAnimation(float _delay)
    {
        int i = 0;
        int y = 0;
        bool _b=true;
        float time = 1;
        bool racoon = false;
        yield return new WaitForSeconds(_delay);
        // The laugh clip needs the flag and a first sprite named "2b". Otherwise only a tap run
        // (type 0) gets the raccoon clip and the two-pass limit; a peek without the laugh starts
        // no clip.
        if (m_isPlaySound && ml_TempSprite[0].name=="2b")
        {
            au_animal.clip = mau_laugh;
            au_animal.Play();
        }else if (m_type==0)
        {
            racoon = true;
            au_animal.clip = mau_racoon;
            au_animal.Play();
        }
        while (_b)
        {
            // Each sprite stays 1/15 s: time starts at 1 and drops by 15 per second, so at 60 fps
            // a sprite lasts four frames.
            time -= Time.deltaTime*15;
            m_gm.GetComponent<SpriteRenderer>().sprite = ml_TempSprite[i]; 
            if (time<=0)
            {
                time = 1;
                i++;
                if (i==ml_TempSprite.Count)
                {
                    i = 0;
                    // y counts full passes through the list: more than five means six passes, and
                    // more than one means two for the raccoon-clip run.
                    y++;
                    if (y>5 && !racoon)
                    {
                        _b = false;
                        au_animal.loop = false;
                        au_animal.Stop();
                    }
                    else if (y > 1 && racoon) 
                    {
                        _b = false;
                        au_animal.Stop();
                    }
                }
            }
            yield return null;
        }
        yield return null;
        // The slide off starts before the reset, so the ten-second count restarts while the mascot
        // is still leaving.
        f_MoveOff();
        f_ResetTime();
    }
    void f_setSprite(List<Sprite> _ml_sprite)
    {
        ml_TempSprite = _ml_sprite;
    }
    void f_SetPositionForClick()
    {
        // The mascot starts 0.6 units left of entry 0 or right of entry 1 and slides 0.6 units
        // onto it, taking 0.3 s at 2 units per second; only these two entries have a placement.
        int i = Random.Range(0,ml_animalPos.Count);
        if (i==0)
        {
            m_destPos = ml_animalPos[0].position;
            m_gm.transform.position = new Vector3(ml_animalPos[0].position.x-0.6f,ml_animalPos[0].position.y,ml_animalPos[0].position.z);
        }
        else if (i==1)
        {
            m_destPos = ml_animalPos[1].position;
            m_gm.transform.position = new Vector3(ml_animalPos[1].position.x + 0.6f, ml_animalPos[1].position.y, ml_animalPos[1].position.z); 
        }
        m_lastPos = m_gm.transform.position;
        m_gm.transform.eulerAngles = new Vector3(0,0,0);
    }
    void f_setPositionForHalfScreen()
    {
        // For a camera centred on x = 0, x mirrors the left edge onto the right one. With left =
        // -3, the mascot starts at 3.4 and slides 0.35 units in to 3.05, tilted 50 degrees.
        float left = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
        float x = -left;
        m_gm.transform.position = new Vector3(x+0.4f,Random.Range(-0.7f,0.45f),m_gm.transform.position.z);
        m_gm.transform.eulerAngles = new Vector3(0,0,50);
        m_lastPos = m_gm.transform.position;
        m_destPos = new Vector3(x+0.05f,m_gm.transform.position.y,m_gm.transform.position.z);
    }
    void f_TimeToShow()
    {
        if (!m_isShow)
        {
            m_TimeToShow += Time.deltaTime;
            if (m_TimeToShow>10)
            {
                m_isShow = true;
                int _switch = Random.Range(0,2);
                if (_switch==0)
                {
                    // The peek clears the tag so it cannot be tapped, and it starts its animation
                    // at once as type 1.
                    m_gm.tag = string.Empty;
                    f_setSprite(ml_Raccon);
                    f_setPositionForHalfScreen();
                    f_moveOn();
                    f_StartAnimation(0,1);
                }else if (_switch==1)
                {
                    m_isPlaySound = true;
                    f_setSprite(ml_characters[Random.Range(0,ml_characters.Count)]);
                    f_SetPositionForClick();
                    f_moveOn();
                }
            }
        }
    }
    void f_ResetTime()
    {
        m_TimeToShow = 0;
        m_isShow = false;
    }
    void f_MoveOff()
    {
        StartCoroutine(_Move(0));
    }
    void f_moveOn()
    {
        StartCoroutine(_Move(1));
    }
    IEnumerator _Move(int _switch)
    {
        bool _b=true;
        while (_b)
        {
            if (_switch==0)
            {
                m_gm.transform.position = Vector3.MoveTowards(m_gm.transform.position, m_lastPos, Time.deltaTime * 2);
                m_gm.tag = "animal";
            }else if (_switch==1)
            {
                m_gm.transform.position = Vector3.MoveTowards(m_gm.transform.position, m_destPos, Time.deltaTime * 2);
            }
            // Each slide moves before this check, so it has already left its starting end and
            // stops only on reaching the other, which MoveTowards lands on exactly.
            if (m_gm.transform.position==m_destPos || m_gm.transform.position==m_lastPos)
            {
                _b = false;
            }
            yield return null;
        }
    }
}

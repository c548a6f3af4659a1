/*
 * Shows a rate-the-game panel and handles its two buttons. f_setStartRate counts launches in
 * PlayerPrefs under RateUs, and f_ShowAtempt opens the panel only when that count is exactly 4 and
 * RateButton is not 666, fading in the overlay while the panel slides to y 0. Clicks are raycast:
 * OK opens a store page and Exit hides the panel, and either holds its button pressed until the
 * mouse is released.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class C_RateUs : MonoBehaviour {

	[HideInInspector]
    public	const string    k_Rate = "RateUs";
	public	const string	k_RateButton = "RateButton";

	Ray m_ray;
	RaycastHit m_RayCastHit;

    public BoxCollider m_BoxCollBlock;
	public SpriteRenderer msr_Mgla;

	public GameObject ms_RateUs;
	public TextMesh mt_Label0;
	public TextMesh mt_Label1;

	buttonScale mc_ButtonScale;

	bool m_buttonRateIsPress;

	public List<BoxCollider>ml_buttonList = new List<BoxCollider>();

	void f_Start () 
	{
		f_setTheLabel();
	}
	void Update () {
		f_Click();
	}

	void f_Click()
	{
		if (Input.GetMouseButtonDown (0))
		{
			m_ray = Camera.main.ScreenPointToRay (Input.mousePosition);

			if(Physics.Raycast(m_ray, out m_RayCastHit, 50f))
			{
				if(m_RayCastHit.collider.CompareTag("Rate_Ok"))
				{
					mc_ButtonScale = m_RayCastHit.collider.GetComponent <buttonScale>().f_ButtonDown ();
					m_buttonRateIsPress = true;
					// Only the OK button opens the store page; Exit closes the panel and its blocking overlay.
					Application.OpenURL("market://details?id=com.example.app");
				}
				if (m_RayCastHit.collider.CompareTag("Rate_Exit"))
				{
					mc_ButtonScale = m_RayCastHit.collider.GetComponent <buttonScale>().f_ButtonDown ();
					m_buttonRateIsPress = true;
					ms_RateUs.SetActive(false);
					m_BoxCollBlock.gameObject.SetActive(false);
				}
			}
		}

		if(Input.GetMouseButtonUp (0) && m_buttonRateIsPress)
		{
			mc_ButtonScale.f_buttonUp();
			m_buttonRateIsPress = false;
		}
	}

	void f_setTheLabel()
	{
		// Labels follow the language flag; any other flag leaves the text as it was.
		if(c_StartManu.checkFlag == C_EnumsLang.LangFlag.RUS)
		{
			mt_Label0.text = "Тебе Понравилась игра?!";
			mt_Label1.text = "Оцени её!!!";
		}
		else if(c_StartManu.checkFlag == C_EnumsLang.LangFlag.ENG)
		{
			mt_Label0.text = "Did you like the game?!";
			mt_Label1.text = "Rate it!!!";
		}
		else if(c_StartManu.checkFlag == C_EnumsLang.LangFlag.GER)
		{
			mt_Label0.text = "Sie werden wie das Spiel?!";
			mt_Label1.text = "Bewerte es!!!";	
		}
	}

	IEnumerator _Mgla(bool _MglaSwich)
	{
		f_setTheLabel();
		// Both buttons are off and the blocking collider is on while the panel moves, so clicks
		// can't land mid-slide.
		ml_buttonList[0].enabled = false;
		ml_buttonList[1].enabled = false;
        m_BoxCollBlock.enabled = true;

		if (_MglaSwich) 
		{
			// MoveTowards returns the exact target once within a step, so y reaches 0 and the loop
			// ends; alpha rises by 1 per second, so the overlay is fully shown after about one
			// second.
			while (ms_RateUs.transform.position.y!= 0f) 
			{
				msr_Mgla.color += new Color (0f,0f,0f,1f) * Time.deltaTime;
				ms_RateUs.transform.position = Vector3.MoveTowards (ms_RateUs.transform.position, new Vector3 (0f, 0f, ms_RateUs.transform.position.z), Time.deltaTime * 4f); 
				yield return null;
			}
		}
		ml_buttonList[0].enabled = true;
		ml_buttonList[1].enabled = true;
	}

	public static void	f_setStartRate()
	{	
		// A missing key reads as -1, so the first launch stores 0 and the next check raises it to
		// 1 in the same call.
		if(f_GetKey(k_Rate) < 0)
		{
			print(f_GetKey (k_Rate));
			f_SetKey(k_Rate,0);
		}

		if(f_GetKey(k_Rate) >=0)
		{
			f_SetKey(k_Rate,f_GetKey(k_Rate) + 1);
		}
		
	}
	public void	f_ShowAtempt()
	{
		if(f_GetKey(k_Rate)== 4 && f_GetKey(k_RateButton)!= 666)
		{
			ms_RateUs.GetComponent <C_RateUs>().enabled =true;
			StartCoroutine(_Mgla(true));
		}
	}
	public static int	f_SetKey(string _key,int _value)
	{
		PlayerPrefs.SetInt (  _key,_value);
		
		return _value;
	}
	
	public static int	f_GetKey(string _key)
	{	
		if(PlayerPrefs.HasKey(_key))
		{		
			return	PlayerPrefs.GetInt(_key);
		}
		else
		{
			return	-1;
		}
	}
}

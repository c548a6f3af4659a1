/*
 * Opens and closes a language panel. f_MoveOn slides the left and right halves to x = 0 while
 * fading in a dimming sprite, then enables the language colliders. f_MoveOff disables those
 * colliders and slides the halves apart while fading out. While the panel is open, Update keeps
 * the blocker object active, and Escape closes the panel after 0.1 seconds through Invoke.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class C_LangPanelMove : MonoBehaviour 
{

	public GameObject ms_LangActiv;
	public Transform  ms_TransformLeftlang;
	public Transform  ms_TransfornRightLang;
	public SpriteRenderer msr_Mgla;
	public float m_alfaMgla;

	public BoxCollider m_BoxColLangActiv;
	public BoxCollider m_BoxColBlock;

	public GameObject blocker;

	public List<BoxCollider> ml_langSetBoxCol = new List<BoxCollider> ();


	/// <summary>
	/// Set true when the panel starts opening and false when it starts closing; Update re-activates
	/// the blocker every frame while it is true.
	/// </summary>
	private bool mainCanvasBlockOn;


	public void f_MoveOn() 
	{
		m_BoxColLangActiv.enabled = false;
		StartCoroutine("_moveOnScene");
	}
	public void f_MoveOff() 
	{
		// Closing stops the panels' slide in, so the two slides never pull against each other.
		StopCoroutine("_moveOnScene");
		StartCoroutine(_moveOffScene());

	}

	// test___________________block_____________________
	void Update()
	{
		if (mainCanvasBlockOn) 
		{
			blocker.active = true;
		}

		// lock the call f_MoveOff() with an input
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			// Escape schedules a close whether or not the panel is open.
			Invoke ("f_CloseByEscape", 0.1f);
		}
	}

	void f_CloseByEscape () 
	{
		f_MoveOff();
		// f_MoveOff ran just before; its coroutine already cleared mainCanvasBlockOn before its
		// first yield, so Update does not turn the blocker back on.
		blocker.active = false;
	}

	// ______________________________________________________________
	//ON coRoutin;
	IEnumerator _moveOnScene()
	{
		mainCanvasBlockOn = true;
		m_BoxColBlock.enabled = true;

		m_BoxColLangActiv.enabled = false;
		bool _b= true;
		while(_b)
		{
			// Lerp with 11*deltaTime covers about 18 percent of the remaining gap per frame at 60
			// fps, so the halves slow down as they near 0.
			ms_TransformLeftlang.transform.position = Vector3.Lerp(ms_TransformLeftlang.transform.position, 
			                                       new Vector3(0, ms_TransformLeftlang.position.y, ms_TransformLeftlang.position.z),
			                                       11 * Time.deltaTime);
			ms_TransfornRightLang.transform.position = Vector3.Lerp(ms_TransfornRightLang.transform.position, 
			                                       new Vector3(0, ms_TransfornRightLang.position.y, ms_TransfornRightLang.position.z),
			                                       11 * Time.deltaTime);
			// Alpha grows by m_alfaMgla per second until it passes 0.3, so the last step can
			// overshoot 0.3 slightly.
			if(msr_Mgla.color.a < 0.3f)
			{
				msr_Mgla.color += new Color(0,0,0, (m_alfaMgla * Time.deltaTime));
			}

			// Lerp never lands exactly on 0, so both halves are snapped once each is within 0.01
			// of the centre.
			if(ms_TransfornRightLang.position.x < 0.01f)
			{
				if(ms_TransformLeftlang.position.x > -0.01f)
				{
					ms_TransformLeftlang.transform.position = new Vector3(0, ms_TransformLeftlang.position.y, ms_TransformLeftlang.position.z);
					ms_TransfornRightLang.transform.position = new Vector3(0, ms_TransfornRightLang.position.y, ms_TransfornRightLang.position.z);
					_b= false;
				}
			}

			yield return null;
		}
		f_langPanelBoxColOn();
		yield return null;
	}
	//OFF corutin
	IEnumerator _moveOffScene()
	{
		mainCanvasBlockOn = false;
		f_langPanelBoxColOff();
		// Each half moves out at 5 units per second, and the loop stops as soon as either passes
		// 2.7 units from the centre.
		while(ms_TransformLeftlang.transform.position.x > -2.7f && ms_TransfornRightLang.transform.position.x < 2.7f )
		{
			if(msr_Mgla.color.a > 0)
			{
				msr_Mgla.color += new Color(0,0,0, (-m_alfaMgla * Time.deltaTime));
			}
			ms_TransformLeftlang.transform.position -= new Vector3(5,0,0)* Time.deltaTime;
			ms_TransfornRightLang.transform.position += new Vector3(5,0,0)* Time.deltaTime;
			yield return null;
		}

		// The block collider is released one frame after the open trigger comes back.
		m_BoxColLangActiv.enabled = true;	
		yield return null;

		m_BoxColBlock.enabled = false;
	}

	// -----------------------------------
	private void f_langPanelBoxColOn()
	{
		for(int i=0; i<ml_langSetBoxCol.Count;i++)
		{
			ml_langSetBoxCol[i].enabled = true;
		}
	}

	private void f_langPanelBoxColOff()
	{
		for(int i=0; i<ml_langSetBoxCol.Count;i++)
		{
			ml_langSetBoxCol[i].enabled = false;
		}
	}
}

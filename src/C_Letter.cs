/*
 * Drives a letter tile that grows in when spawned, follows the pointer while dragged, and then
 * either slides back to its start or flies into a target panel. f_Start stores the start spot and
 * the curve and begins the grow-in, f_ScaleUp begins a drag, and f_IsInPlace picks the ending. The
 * fly-in shrinks and moves the tile, hands its sprite to the C_LatterPanel and deactivates the
 * tile; m_SetInTrue, set when the fly-in starts, makes later grabs return null.
 */
using UnityEngine;
using System.Collections;

public class C_Letter : MonoBehaviour 
{
	public SpriteRenderer	msr_LatterSprite;
	public Vector3			pos;
	Vector3					m_posDestination;
	
	public bool					m_SetInTrue;
	public Vector3				m_posOnStart;//запоминает первоначальное положение буквы в положении старта   стартовое положение должны передать
	
	int index;
	
	AnimationCurve m_anCurve;

	public int s_index
	{
		set{index = value;}
		get{return index;}
	}
	
	public C_Letter f_Start(Sprite _sprite,string _name,int _index,Vector3 _onStartPos,AnimationCurve _anCurve,C_Puzzle	mc_puzzle)
	{	
		m_posOnStart= _onStartPos;
		msr_LatterSprite.sprite = _sprite;
		gameObject.name = _name;
		s_index = _index;

		StartCoroutine(_scaleOnStart());

		m_SetInTrue = false;
		m_anCurve = _anCurve;
		return this;
	}
	
	public C_Letter f_ScaleUp()
	{
		if (m_SetInTrue) 
		{
			// Null tells the caller nothing is held, so a placed letter can't be dragged again.
			return null;
		}
		// A grab ends the way back to the start, so the drag has the letter alone.
		StopCoroutine("_returnToStart");
		
		transform.localScale = new Vector3 (1.4f, 1.4f, 1.4f);
		transform.position = new Vector3 (transform.position.x,transform.position.y, transform.position.z);
		
		return this;
	}
	
	public void f_Move()
	{
		pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		
		// Lerp by deltaTime*10 closes about a tenth of the gap per frame at 100 fps, so the tile
		// trails the pointer; z is kept so depth order stays.
		transform.position = Vector3.Lerp (transform.position,new Vector3(pos.x, pos.y, transform.position.z), Time.deltaTime*10f);
	}
	
	public void f_IsInPlace(bool _isPutOnDest , Vector3 _dest,C_LatterPanel mc_latterPanel)
	{
		if(!_isPutOnDest)
		{
			f_returnToStartPos();
		}
		else if(_isPutOnDest)
		{
			f_putOnDestPlace(_dest,mc_latterPanel);
		}
	}
	
	public void f_returnToStartPos()
	{
		transform.localScale = new Vector3(1f,1f,1f);
		
		// Started by name so f_ScaleUp can stop it by the same name.
		StartCoroutine("_returnToStart");
	}
	
	public void f_putOnDestPlace(Vector3 _destination, C_LatterPanel mc_latterPanel) 
	{
		m_posDestination = _destination;
		StartCoroutine (_putToDestPlace(mc_latterPanel));
		m_SetInTrue = true;
	}
	
	
	IEnumerator _returnToStart()
	{
		while (Mathf.Abs(Vector3.Distance(m_posOnStart,transform.position) )> 0.1f) 
		{
			// The loop ends once within 0.1 of the start point, so the tile can rest up to 0.1
			// away from it.
			transform.position = Vector3.MoveTowards (transform.position, m_posOnStart, Time.deltaTime*6f);
			yield return null;
		}
	}
	
	IEnumerator _putToDestPlace(C_LatterPanel mc_latterPanel)
	{
		while (Vector3.Distance(transform.position,m_posDestination) != 0f) 
		{
			transform.localScale = Vector3.MoveTowards (transform.localScale, new Vector3 (0.6f, 0.6f, 0.6f), Time.deltaTime*4f);
			
			transform.position = Vector3.MoveTowards (transform.position, new Vector3(m_posDestination.x, m_posDestination.y, m_posDestination.z-0.1f), Time.deltaTime*4f);
			
			if(Vector3.Distance(transform.position,m_posDestination) < 0.101f)
			{
				// Ends once the scale reaches 0.6 and the letter has arrived, about 0.1 away, which
				// is the z offset.
				if(transform.localScale.x == 0.6f)
				{			
					break;
				}			
			}			
			yield return null;
		}
		mc_latterPanel.f_setLetter(msr_LatterSprite.sprite);	
		gameObject.SetActive(false);
		yield return null;
	}
	
	IEnumerator _scaleOnStart()
	{
		float t = 0f;
		
		while(transform.localScale.x < 1f)
		{
			// Growth is 2 scale units per second, so from zero it takes half a second; then the
			// curve plays for one second with z scale held at 0.
			transform.localScale = Vector3.MoveTowards(transform.localScale,Vector3.one,Time.deltaTime * 2f);
			
			yield return null;
		}
		
		while(t < 1f)
		{
			t +=Time.deltaTime / 1f;
			
			gameObject.transform.localScale = new Vector3(m_anCurve.Evaluate(t),m_anCurve.Evaluate(t),0f);
			
			yield return null;
		}
	}
}

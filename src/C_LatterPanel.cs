/*
 * Holds one slot of a word panel: its index, whether the right letter was set, the sprite shown
 * once a letter lands, and a halo that spins to point out the move. C_Letter calls f_setLetter
 * after its fly-in; f_Blink(true) spins the halo each frame, and f_Blink(false) hides it and stops
 * all coroutines on this component.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_LatterPanel : MonoBehaviour {
	public SpriteRenderer	msr_SpriteRenderer;
	public SpriteRenderer	msr_LatterSprtRenderer;//буква появляющаяся в том месте куда ставят соответствующую букву
	
	public GameObject		ms_Oreol;//золотой ореол - указатель направления хода
	
	private float m_blinkSpeed;
	
	private int index = -1;
	
	private bool m_SetIntrue;//указывает на то,что на паветь установлена правильная буква
	
	public int s_index
	{
		set{index = value;}
		get{return index;}
	}
	
	public bool s_SetInTrue
	{
		set{ m_SetIntrue = value;}
		get{ return 	m_SetIntrue;
		}
	}



	public C_LatterPanel f_Start(string  _name,int _index)
	{
		gameObject.name = _name;
		index			= _index;
		s_SetInTrue		= false;
		
		return this;
	}
	public void f_setLetter(Sprite _letter)
	{
		msr_LatterSprtRenderer.sprite = _letter;
	}
	
	public C_LatterPanel f_GetLatterPanel()
	{
		return this;
	}
	
	public void f_Blink(float _bSpeed, bool _isBlink)
	{
		if (_isBlink) 
		{
			m_blinkSpeed = _bSpeed;
			ms_Oreol.SetActive(true);
			StartCoroutine(_blink());
		}
		else if(!_isBlink)
		{
			ms_Oreol.SetActive(false);
			StopAllCoroutines();
		}
	}
	
	System.Collections.IEnumerator _blink()
	{
		while (true) 
		{
			// m_blinkSpeed is degrees per second about local z; at 90 the halo makes a quarter
			// turn each second.
			ms_Oreol.transform.Rotate (new Vector3 (0f, 0f, m_blinkSpeed) * Time.deltaTime, Space.Self);
			yield return null;
		}
	}
}

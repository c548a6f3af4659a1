/*
 * Controls one tile in the pairs game. f_Start places and names it and grows it in;
 * f_ReSceleWhenChoise with 0 enlarges a picked tile and turns off its collider, and with 1 shrinks
 * it back and turns the collider on again. f_flyOut plays the curve, raises the tile to y 1.5,
 * marks it chosen and adds one to the C_ParaLatter count that ends the round.
 */
using UnityEngine;
using System.Collections;

public class c_pLetter : MonoBehaviour {


	public SpriteRenderer msr_SpriteRenderer;


	public AnimationCurve m_anCurve;

	public C_ParaLatter				mc_paraLatter;

	public bool isChousen;//указывает на то что указали на нужную букву(это надо отправить на стадию готово)

	public c_pLetter f_Start(Sprite _sprite,string _name,Vector3 _pos,C_ParaLatter	_paralatter)
	{	
		mc_paraLatter= _paralatter;
		msr_SpriteRenderer.sprite = _sprite;
		gameObject.name = _name;
		transform.position = _pos;

		isChousen = false;
		StartCoroutine(_scaleOnStart());
		return this;
	}


	public c_pLetter f_getLetter()
	{
		return this;
	}

	public void f_ReSceleWhenChoise(int _typeScale)
	{
		if(_typeScale == 0)//выбрали букву
		{
			StartCoroutine(_SceleUp());
		}
		else if (_typeScale == 1)//неправильно выбрали букву
		{
			StartCoroutine(_SceleDown());
		}
	}

	public void f_flyOut()
	{
		StartCoroutine(_blinkFlyUp());
	}

	IEnumerator _scaleOnStart()
	{
		while(transform.localScale.x < 1f)
		{
			transform.localScale = Vector3.MoveTowards(transform.localScale,Vector3.one,Time.deltaTime * 1f);

			yield return null;
		}
		// Enabled only at full size, so a growing tile can't be tapped.
		gameObject.GetComponent<BoxCollider>().enabled = true;
	}

	IEnumerator _SceleUp()
	{
		gameObject.GetComponent<BoxCollider>().enabled = false;

		while(transform.localScale.x < 1.4f)
		{
			transform.localScale = Vector3.MoveTowards(transform.localScale,new Vector3(1.4f,1.4f,1.4f),Time.deltaTime * 5f);

			yield return null;
		}
	}

	IEnumerator _SceleDown()
	{
		while(transform.localScale.x > 1f)
		{
			transform.localScale = Vector3.MoveTowards(transform.localScale,Vector3.one,Time.deltaTime * 5f);
			
			yield return null;
		}
		gameObject.GetComponent<BoxCollider>().enabled = true;
	}

	IEnumerator _blinkFlyUp()
	{
		gameObject.GetComponent<BoxCollider>().enabled = false; 
		float time = 0f;

		while(time < 1f)
		{
			time +=Time.deltaTime*1f;
			// The curve is read over one second of scaled time, with z scale held at 0.
			gameObject.transform.localScale = new Vector3(m_anCurve.Evaluate(time),m_anCurve.Evaluate(time),0f);
			
			yield return null;
		}
		float flySpeed = 3f;

		while(transform.position.y < 1.5f)
		{
			transform.position += new Vector3(0f,flySpeed,0f)* Time.deltaTime;
			yield return null;
		}

		// isChousen keeps this tile out of the idle hint pick, and zero scale hides it without
		// deactivating it.
		isChousen = true;

		transform.localScale = Vector3.zero;
		mc_paraLatter.m_letterCount +=1;
	}
}

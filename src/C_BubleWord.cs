/*
 * Drives one floating bubble: f_Start resets and places it, then FixedUpdate eases it up toward y
 * = 0.25 while scaling it in, and after that moves it at flySpeed with a squash-and-stretch swing.
 * When it is clicked, C_LearnWord calls either f_SetToPanel, which flies it to the task panel, or
 * f_animDestroy, which blinks it off upward. Both coroutines end by handing the same GameObject
 * back to C_LearnWord.f_NewBuble for reuse, and so does leaving the camera view. The int id parsed
 * from the object name is what clicks are compared with.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class C_BubleWord : MonoBehaviour
{
	//v------ LearnWord in word =
	private C_LearnWord mc_LearnWord;
	//v------ CONTRUL BUBLE WORD =
	public AnimationCurve	 m_anCurve;
	public AnimationCurve	 m_anCurveSwing;
	public ConstantForce 	mcf_ConstantForse;
	//v------- SPRITE BUBLE WORD =
	public SpriteRenderer 	msr_BubleSpriteRend;
	public SpriteRenderer 	msr_WordPsriteRend;
	public SphereCollider 	m_BubbleBoxCol;
	//v------- 
	private float rndEmptyScale;
	private float flySpeed;
	private int   id;
	private float xSpeed;

	//v------- type = 0 StartEmptyBubl | type = 1 StartWordBubl |
	// type = 2  NewWordBubl | type = 3  NewEmptyBubl
	private int type;
	/// <summary>
	/// False while the bubble is still rising into view; set true once y reaches 0, or when a click
	/// animation takes over, after which FixedUpdate applies the straight fly step and the swing.
	/// </summary>
	private bool m_lerpCompleded;
	private bool m_swing;
	private int rndSwing;
	private Vector3 positionInStart;

	// -----------------------------------------------------------
	public C_BubleWord f_Start(int _type, Sprite _main, Sprite _item, string _name,
		float _flySpeed, Vector3 posInStart, C_LearnWord _learnWord)
	{
		type  			= _type;
		msr_BubleSpriteRend.sprite 	= _main; 
		msr_WordPsriteRend.sprite 	= _item;
		this.name 		= _name;
		flySpeed        = _flySpeed;
		this.transform.position= posInStart;
		mc_LearnWord    = _learnWord;
		xSpeed          = 0;
		m_lerpCompleded =false;
		// Every reuse starts small at 0.3; FixedUpdate then grows a word bubble to 1 or moves an
		// empty one toward rndEmptyScale.
		transform.localScale = new Vector3(0.3f,0.3f,0.3f);

		// empty buble RandomScale
		rndEmptyScale = Random.Range(0.3f, 0.8f);

		// receiving buble
		rndSwing = Random.Range(0, 2);
		// Integer Random.Range excludes the upper bound, so rndSwing is 0 or 1 and the swing
		// starts in either direction with about even odds.
		if(rndSwing == 0)
			m_swing = true;
		else if(rndSwing == 1)
			m_swing = false;

		//parse name to id;
		id = int.Parse(_name);

		// Returning the component lets the caller add it to a list in the same expression;
		// int.Parse above throws on non-integer text, which is why C_LearnWord names empty bubbles
		// "-1".
		return this;
	}
	void FixedUpdate()
	{
		// start lerpCoord;
		if(!m_lerpCompleded)
		{
			// Lerp with t = deltaTime*0.5 closes a fixed fraction of the gap each step, e.g. y =
			// -2 and deltaTime 0.02 give -2 + 0.01*2.25 = -1.9775; since the target 0.25 lies
			// above 0, y does cross 0.
			this.transform.position = 
				Vector3.Lerp(this.transform.position, new Vector3(this.transform.position.x,0.25f,
				this.transform.position.z), Time.deltaTime*0.5f);

			//send buble or worrd start inst
			if(type==0)
			{
				f_EmptyBubleScale();
			}
			else if(type==1)
			{
				this.transform.localScale = Vector3.MoveTowards(this.transform.localScale,
				                                                new Vector3(1,1,1),
				                                                Time.deltaTime*0.3f
				                                                );
			}

			// if lerpCoord >= 0 lerpCompleded = true
			if(this.transform.position.y >= 0)
			{
				// Ends the rise; from the next step on only the straight upward move and the swing
				// run.
				m_lerpCompleded = true;
			}
			if(this.transform.position.y >= -(1.003987f)  )
			{
				// The collider is enabled a little before the rise ends, so the bubble is
				// clickable while still easing up.
				m_BubbleBoxCol.enabled = true;
			}
		}

		// if lerp complited
		if(m_lerpCompleded)
		{
			// know all direction
			this.transform.position += new Vector3(xSpeed, flySpeed, 0) * Time.deltaTime;

			// bubl swing
			f_bubleSwing();
		}
	}

	//v--------- getID of current object =
	public int f_getID()
	{
		return id;
	}
	//v---------- incvisible objects
	void OnBecameInvisible() 
	{
		// Stopping coroutines first keeps a running blink or panel flight from calling f_NewBuble
		// a second time on the recycled object.
		StopAllCoroutines();
		// inst new Buble after blink;
		mc_LearnWord.f_NewBuble(this.gameObject);
	}

	//v---------- Destroy bublew with diferent pos
	public bool f_animDestroy()
	{
		// Clearing the bubble sprite leaves only the word sprite visible, and the disabled
		// collider blocks further clicks during the animation.
		m_BubbleBoxCol.enabled = false;
		msr_BubleSpriteRend.sprite = null;
		StartCoroutine(_wordBlink());
		m_lerpCompleded = true;
		return true;
	}
	IEnumerator _wordBlink()
	{
		// For one second the bubble drifts up slowly while x is multiplied by the curve value
		// every frame, so the horizontal change compounds.
		flySpeed =0.2f;
		float time = 0;
		while(time < 1)
		{
			time += Time.deltaTime*1f;
			this.gameObject.transform.position = new Vector3( this.transform.position.x * m_anCurve.Evaluate(time) ,
			                                                 this.transform.position.y,
			                                                  0 );
			yield return null;
		}
		// Then it rises at 3 units per second until y reaches 1 and is recycled; if it leaves the
		// view first, OnBecameInvisible recycles it and stops this coroutine.
		while(this.transform.position.y <1)
		{
			flySpeed =3f;
			yield return null;
		}

		mc_LearnWord.f_NewBuble(this.gameObject);
	}
	//v------------ scale of Buble to reduction; 
	// when buble is born, we reduce in empty, (start buble is empy & start fild)
	private void f_EmptyBubleScale()
	{
		// Scale z is driven to 0 here, while the swing later targets z = 1.
		this.gameObject.transform.localScale = Vector3.MoveTowards( this.gameObject.transform.localScale, 
		                                                           new Vector3(rndEmptyScale, rndEmptyScale, 0),
		                                                           0.3f*Time.deltaTime);
	}
	private void f_bubleSwing()
	{
		if(m_swing)
		{
			// From (1,1,1) the distance to this target is about 0.113, so at 0.05 per second one
			// leg takes roughly 2.3 seconds.
			this.transform.localScale = Vector3.MoveTowards(this.transform.localScale,new Vector3(1.08f, 0.92f, 1),
			                                                Time.deltaTime*0.05f);
			// The exact comparison with 0 holds because MoveTowards returns the target itself once
			// it is within one step.
			if(Vector3.Distance(this.transform.localScale, new Vector3(1.08f, 0.92f, 1)) == 0)
			{
				m_swing = false;
			}
		}

		// Not an else: when the flag flips above, the stretch leg already starts in the same call.
		if(!m_swing)
		{
			this.transform.localScale = Vector3.MoveTowards(this.transform.localScale,new Vector3( 0.92f, 1.08f, 1),
			                                                Time.deltaTime*0.05f);
			if(Vector3.Distance(this.transform.localScale, new Vector3(0.92f, 1.08f, 1)) == 0)
			{
				m_swing = true;
			}
		}
	}
	//====================================
	public void f_SetToPanel(Vector3 _transf)
	{
		m_BubbleBoxCol.enabled = false;
		msr_BubleSpriteRend.sprite = null;
		StartCoroutine(_SetToPanel(_transf));
		m_lerpCompleded = true;
	}
	IEnumerator _SetToPanel(Vector3 _transf)
	{
		bool b = true;
		while(b)
		{
			// move to panel; 
			this.transform.position = Vector3.MoveTowards(this.transform.position, _transf, Time.deltaTime*4) ;

			//reduce scale
			this.transform.localScale = Vector3.MoveTowards(this.transform.localScale,new Vector3(0.6f, 0.6f, 1),
			                                                Time.deltaTime*2);

			// Within 0.1 units the bubble snaps onto the panel and the loop ends; the scale
			// shrinks toward 0.6 only while it is still moving.
			if(Vector3.Distance(this.transform.position, _transf) <= 0.1f)
			{
				this.transform.position = _transf;
				b = false;
			}
			yield return null;
		}
		// f_NewTask runs before f_NewBuble, so the recycled bubble picks its word after the task
		// may have been replaced.
		mc_LearnWord.f_NewTask();
		mc_LearnWord.f_NewBuble(this.gameObject);
		yield return null;
	}	

}

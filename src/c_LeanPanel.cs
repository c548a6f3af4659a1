/*
 * Task panel: f_Start stores the target id and sprite and pulses the letter's scale along an_blink
 * for one second. C_LearnWord reads the id and position and calls f_RotateOreol every frame, which
 * spins the halo at 40 degrees per second.
 */
using UnityEngine;
using System.Collections;

public class c_LeanPanel : MonoBehaviour 
{
	// v-------------panelClass =
	public Transform ms_panel;
	public Transform ms_oreol;
	public Transform ms_letter;
	public SpriteRenderer msr_Renderer;
	private int id;
	//====================
	public AnimationCurve an_blink;

	public void f_Start(Sprite _sprite, int id)
	{
		this.id = id;
		msr_Renderer.sprite = _sprite;
		StartCoroutine("_newLetter");
	}
	IEnumerator _newLetter()
	{
		float time =0;
		while(time<1)
		{
			time += Time.deltaTime*1;
			ms_letter.localScale = new Vector3(an_blink.Evaluate(time), an_blink.Evaluate(time), 0);
			yield return null;
		}
	}
	public void f_RotateOreol()
	{
		ms_oreol.Rotate(new Vector3(0,0,40)*Time.deltaTime, Space.Self);
	}

	public int f_GetID()
	{
		return id;
	}

	public Vector3 f_getPosition()
	{
		return ms_panel.transform.position;
	}
}

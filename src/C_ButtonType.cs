/*
 * Language button: f_Click returns its flag and shrinks it to 0.92, and the presScale coroutine
 * restores full size after 0.21 seconds.
 */
using UnityEngine;
using System.Collections;

public class C_ButtonType : MonoBehaviour
{
	public C_EnumsLang.LangFlag me_lang;

	void Start()
	{
		transform.localScale = new Vector3(1,1,1);
	}

	public C_EnumsLang.LangFlag f_Click()
	{
		transform.localScale = new Vector3(0.92f,0.92f,1);
		StartCoroutine("presScale");
		return me_lang;
	}
	IEnumerator presScale()
	{
		yield return new WaitForSeconds(0.21f);
		transform.localScale = Vector3.one;
	}
}

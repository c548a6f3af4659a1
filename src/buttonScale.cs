/*
 * Gives a button a pressed look by shrinking it to 0.93. buttonClick shrinks it and restores it
 * after 0.13 seconds, while f_ButtonDown and f_buttonUp hold the shrink until the caller releases
 * it.
 */
using UnityEngine;
using System.Collections;

public class buttonScale : MonoBehaviour {
	void Start () {
		transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	IEnumerator presScele()//анимация нажатия кнопки
	{
		transform.localScale = new Vector3 (0.93f, 0.93f, 1f);
		yield return new WaitForSeconds (0.13f);
		transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	public void buttonClick()
	{
		StartCoroutine ("presScele");
	}


	public buttonScale f_ButtonDown()
	{
		transform.localScale = new Vector3 (0.93f,0.93f, 0.93f);
		return this;
	}

	public void f_buttonUp()
	{
		transform.localScale = Vector3.one;
	}
}

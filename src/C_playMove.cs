/*
 * Switches between the play button and two mode objects. f_playOn shows both and slides them
 * across while shrinking the play button, then disables its collider. f_playOff reverses the
 * slide, restores the button, hides both objects and can load a scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class C_playMove : MonoBehaviour 
{
	public Transform ms_Puzzle;
	public Transform ms_WordLearn;
	public Transform ms_play;

	public void f_playOn()
	{
		StartCoroutine(_On());
	}

	IEnumerator _On()
	{
		ms_Puzzle.gameObject.SetActive(true);
		ms_WordLearn.gameObject.SetActive(true);
		// Both objects move at 0.9 units per second, so this loop lasts (0.5 - starting x) / 0.9
		// seconds for the puzzle object.
		while(ms_Puzzle.position.x < 0.5f)
		{
			ms_play.localScale -= new Vector3(0.9f,0.9f, 0.9f) * Time.deltaTime;
			ms_Puzzle.position += new Vector3(0.9f*Time.deltaTime, 0,0);
			ms_WordLearn.position += new Vector3(-0.9f*Time.deltaTime, 0,0);
			yield return null;
		}
		ms_play.GetComponent<BoxCollider>().enabled = false;
		yield return null;
	}

	public void f_playOff(bool _levelLoad, int _levelCount)
	{
		StartCoroutine(_Off(_levelLoad, _levelCount));
	}

	/// <summary>
	/// The params array boxes the bool and the int, and the casts below rely on f_playOff passing
	/// them in that order.
	/// </summary>
	IEnumerator _Off(params object[] arg)
	{
		bool _levelLoad_  = (bool)arg[0];
		int  _levelcount_ = (int)arg[1];
		while(ms_Puzzle.position.x >= 0)
		{
			ms_play.localScale += new Vector3(0.9f,0.9f, 0.9f) * Time.deltaTime;
			ms_Puzzle.position -= new Vector3(0.9f*Time.deltaTime, 0,0);
			ms_WordLearn.position -= new Vector3(-0.9f*Time.deltaTime, 0,0);
			yield return null;
		}
		ms_play.GetComponent<BoxCollider>().enabled = true;
		ms_Puzzle.gameObject.SetActive(false);
		ms_WordLearn.gameObject.SetActive(false);
		if(_levelLoad_)
		{
			// 0 loads the word scene, 1 the puzzle scene, and any other value loads nothing.
			if(_levelcount_ == 0)
			{
				Application.LoadLevel("gameLearnWord");
			}
			if(_levelcount_ == 1)
			{
				Application.LoadLevel("PuzzleScene");
			}

		}
		yield return null;
	}
}

/*
 * Hides this object in the FlyPuzzle and PuzzleScene scenes when the aspect ratio, truncated to
 * hundredths, lies from 1.31 to 1.39, e.g. 4:3 gives 133, while 3:2 gives 150 and keeps it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EvdavioAppearanceHandler : MonoBehaviour {

	void Start()
	{
		int aspectPercent = (int)(Camera.main.aspect * 100);

		bool isFlyPuzzle = SceneManager.GetActiveScene ().name.Equals("FlyPuzzle");
		bool isPuzzleScene = SceneManager.GetActiveScene ().name.Equals("PuzzleScene");

		bool isNearFourToThree = ((aspectPercent == 133) || ((aspectPercent > 130) && (aspectPercent < 140)));

		if(isNearFourToThree)
		{
			if(isFlyPuzzle || isPuzzleScene)
			{
				gameObject.SetActive (false);
			}
		} 

	}

}

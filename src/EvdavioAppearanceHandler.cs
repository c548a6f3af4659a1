using UnityEngine;
using UnityEngine.SceneManagement;

public class EvdavioAppearanceHandler : MonoBehaviour {

	void Start()
	{
		// Aspect times 100 truncated, e.g. 4:3 gives 133; the range 131-139 covers near-4:3
		// screens.
		int appmod = (int)(Camera.main.aspect * 100);

		bool isPuzzleScene = SceneManager.GetActiveScene ().name.Equals("FlyPuzzle");
		bool isClick = SceneManager.GetActiveScene ().name.Equals("PuzzleScene");

		bool isTrueCar = ((appmod == 133) || ((appmod > 130) && (appmod < 140)));

		if(isTrueCar)
		{
			if(isPuzzleScene || isClick)
			{
				gameObject.SetActive (false);
			}
		} 

	}

}

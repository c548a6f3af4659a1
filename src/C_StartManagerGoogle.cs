/*
 * Keeps this object across scenes, then loads the scene at build index 1.
 */
using UnityEngine;

public class C_StartManagerGoogle : MonoBehaviour {

	void Awake () 
	{
		DontDestroyOnLoad (this);

		Application.LoadLevel(1);
	}
}

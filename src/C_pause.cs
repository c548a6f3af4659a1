/*
 * Toggles pause: each f_pauseCheck flips the flag, sets Time.timeScale to 0 or 1, and swaps the
 * button sprite.
 */
using UnityEngine;

public class C_pause : MonoBehaviour {
	
	bool pause;

	public Sprite pauseOff;
	public Sprite pauseOn;
	public SpriteRenderer ms_SpriteRenderer;

	public void f_Start () 
	{
		pause = false;
	}
	
	public void f_pauseCheck () 
	{
		pause = !pause;

		if(pause)
		{
			Time.timeScale = 0f;
			ms_SpriteRenderer.sprite= pauseOn;
		}
		if(!pause)
		{
			ms_SpriteRenderer.sprite= pauseOff;
			Time.timeScale = 1f;
		}
	}
}

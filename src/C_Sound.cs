/*
 * Plays the game's voice and effect clips: draw pools give random praise and reproach without
 * repeats, and a coroutine chains the letter-learning intro after the start clip. m_startSourse
 * carries start and intro narration, while the other clips go through this object's own
 * AudioSource; each play call stops that source first, so a new clip cuts off the one before.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Sound : MonoBehaviour {
	public C_LearnWord mc_learnWord;
	public AudioSource m_startSourse;

	public List <AudioClip> ml_compliments=new List<AudioClip>();
	/// <summary>
	/// Draw pool for compliments: f_Start fills it, each play removes the drawn clip, and an empty
	/// pool refills, so every listed compliment plays once before any repeats.
	/// </summary>
	List<AudioClip> ml_complimentsClone=new List<AudioClip>(); 
	public List <AudioClip> ml_UnCompl =new List<AudioClip>();
	/// <summary>
	/// When empty, the next f_PlayUnCompliment call refills it from ml_UnCompl before drawing.
	/// </summary>
	public List<AudioClip> ml_UnComplClone=new List<AudioClip>();


	public AudioClip m_latterToPosSound;
	
	public void f_Start () {
		ml_complimentsClone = new List<AudioClip> (ml_compliments);
	}
	/// Воспроизвести при старте, чтоб остановить все предыдущие сессии
	public void f_PlayOnStart (AudioClip _clip)
	{
		m_startSourse.clip = _clip;
		if (m_startSourse.isPlaying)
		{
			m_startSourse.Stop (); 
		}
		m_startSourse.Play ();
	}
	/// Воспроизвести положительный отзыв
	public void f_PlayCompliments ()
	{
		if (ml_complimentsClone.Count <= 0) {
			ml_complimentsClone = new List<AudioClip> (ml_compliments);
		}
		int _index = Random.Range (0, ml_complimentsClone.Count);
		GetComponent<AudioSource> ().clip = ml_complimentsClone [_index];
		ml_complimentsClone.RemoveAt (_index);


		if (GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().Stop ();
		}
		GetComponent<AudioSource> ().Play ();
	}
	/// Воспроизвести если нажали на букву
	public void f_LatterPlay ()
	{
		GetComponent<AudioSource> ().clip = m_latterToPosSound;		
		
		if (GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().Stop ();
		}
		GetComponent<AudioSource> ().Play ();
	}
	/// проиграть отрицательный отзыв при клике на чужую букву
	public void f_PlayUnCompliment ()
	{
		if (ml_UnComplClone.Count <= 0) {
			ml_UnComplClone = new List<AudioClip> (ml_UnCompl);
		}
		int _index = Random.Range (0, ml_UnComplClone.Count);
		GetComponent<AudioSource> ().clip = ml_UnComplClone [_index];
		ml_UnComplClone.RemoveAt (_index);
		
		
		if (GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().Stop ();
		}
		GetComponent<AudioSource> ().Play ();
	}
	#region ИГРА УЧИМ БУКВЫ
	/// <summary>
	/// Озвучка при начале туториала учим буквы.
	/// </summary>
	public void f_PlayLearnLetterTask (AudioClip _clipFind0, AudioClip _clipLetter1)
	{
		StartCoroutine (_PlayLearnLetterTask (_clipFind0, _clipLetter1));
	}
	
	/// <summary>
	/// Waits the full length of whatever clip m_startSourse holds, however much of it has already
	/// played, then wraps the two narration clips between f_SceneCollSwitch(0) and
	/// f_SceneCollSwitch(1).
	/// </summary>
	IEnumerator _PlayLearnLetterTask (params object[] arg)
	{
		AudioClip _clipFind0 = (AudioClip) arg [0];
		AudioClip _clipLetter1 = (AudioClip)arg [1];
		if (m_startSourse.clip != null) {
			yield return new WaitForSeconds (m_startSourse.clip.length);
		}
		mc_learnWord.f_SceneCollSwitch (0);					
		
		m_startSourse.clip = _clipFind0;
		if (m_startSourse.isPlaying) {
			m_startSourse.Stop (); 
		}
		
		m_startSourse.Play ();
		
		yield return new WaitForSeconds (m_startSourse.clip.length);
		m_startSourse.clip = _clipLetter1;
		if (m_startSourse.isPlaying) {
			m_startSourse.Stop (); 
		}
		m_startSourse.Play ();
		yield return new WaitForSeconds (m_startSourse.clip.length);
		mc_learnWord.f_SceneCollSwitch (1);			
		// Clearing the clip lets the next intro start without the initial wait.
		m_startSourse.clip = null;					
	}
	
	#endregion

}

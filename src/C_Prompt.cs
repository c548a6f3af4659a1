using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class C_Prompt : MonoBehaviour 
{
	public AnimationCurve m_anCurve;

	c_StartManu mc_StartMenu;
	C_Puzzle mc_puzzle;
	C_ParaLatter mc_ParaLetter;

	//prompt in paralatter
	List <c_pLetter> ml_paraLetter  = new List<c_pLetter>();

	// v------------- ЗАПУСК КОРУТИНЫ В ПРОФИЛАХ UpDown/Pulsat =
	//парам _ml_go - список подсвечиваемых объектов; 
	//_audoiClip - аудиоклип для проигровыния //
	// _type - тип запуска  // если true - то запускается; //
	// если false - то стоп кор.
	//v ----------------- type C_promp ------------- _Pulsat + _UpDown =
	public void f_PlayPrompt(GameObject _go, AudioClip _clip, c_StartManu mc_StartMenu)
	{
		this.mc_StartMenu = mc_StartMenu;
		StartCoroutine(_playPrompt(_go, _clip));
	}

	/// <summary>
	/// Arguments are passed as an object array and cast back: index 0 must be a GameObject and
	/// index 1 an AudioClip.
	/// </summary>
	IEnumerator _playPrompt(params object[] arg)
	{
		// преобразовываем _param
		GameObject gmo       = (GameObject)arg[0];
		GetComponent<AudioSource>().clip = (AudioClip)arg[1];
		//_timess
		float time = 0;
		float t	   = 0;

		//Play audio;
		GetComponent<AudioSource>().Play();
		// скорость воспроизведения аудио
		while(time < GetComponent<AudioSource>().clip.length)
		{
			time += Time.deltaTime;
			t += Time.deltaTime;
			// Loops the pulse every second for the whole length of the clip.
			if(t >= 1 )
			{
				t=0;
			}
			// подсвечиваем объект
			gmo.transform.localScale = new Vector3(m_anCurve.Evaluate(t), m_anCurve.Evaluate(t),0 );
			yield return null; 
		}
		// Signals the menu that the prompt is finished.
		mc_StartMenu.m_IsDeadTimeStart = true;
		yield return null; 
	}

	// v------------------ prope for paraLetter ----------------
	public void f_ParaPrompt(List<c_pLetter> _ml_go, AudioClip _audoiClip, bool _type, C_ParaLatter mc_ParaLetter)
	{
		//0 -- true = start 
		if(_type == true)
		{

			this.mc_ParaLetter       = mc_ParaLetter;
			ml_paraLetter = new List<c_pLetter>(_ml_go);
			StartCoroutine("_wordBlink", _audoiClip);
		}
		//1 -- false = stop
		else if(_type == false)
		{
			// Stopping by name only works because the coroutine was started by the same string.
			StopCoroutine("_wordBlink");
		}
	}
	// v------------------- corutin blink != line ,
	IEnumerator _wordBlink( AudioClip _audioClip)
	{
		float time = 0;
		GetComponent<AudioSource>().clip = _audioClip;
		// play
		GetComponent<AudioSource>().Play();

		//___________________
		while(time < 1)
		{
			time += Time.deltaTime*1;
			for(int i=0; i<ml_paraLetter.Count; i++)
			{
				ml_paraLetter[i].gameObject.transform.localScale = new Vector3( m_anCurve.Evaluate(time),
				                                                               m_anCurve.Evaluate(time),
				                                                               0 );
			}
			yield return null;
		}
		// This flag is not set if the blink is stopped early.
		mc_ParaLetter.m_IsDeadTimeStart = true;
	}
}

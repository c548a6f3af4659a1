using UnityEngine;
using System.Collections.Generic;


public class c_wordTranscription : MonoBehaviour {

	private AudioClip m_audioClip;
	// v------------ массив сложенных неизменных/необходимых "const/int" =
	// грузим заранее, сохраняем в мутабельный список
	public List<AudioClip> ml_transcriptionSound = new List<AudioClip>();
	/// <summary>
	/// ml_letter and ml_transcriptionSound are paired by index: ml_letter[i] is the key for clip i.
	/// </summary>
	public List<int> ml_letter = new List<int>();
	private Dictionary<int, AudioClip> md_transcription = new Dictionary<int, AudioClip>();

	//=======================

	// Use this for initialization
	public void f_Start () 
	{
		// Add throws on a duplicate key and the list lookup throws if there are fewer clips than
		// keys; calling this twice also throws because the dictionary is never cleared.
		print(ml_letter.Count);
		//v------- заполняем словарь "md_transcription" значениями приведя к типу(AudioClip)
		// грузим индекс эл-та "i" на инициализац. коллекции "ml_letter"
		for(int i=0; i<ml_letter.Count; i++)
		{
			md_transcription.Add(ml_letter[i],ml_transcriptionSound[i]);
		}

	}
	
	//v------------ Где происходит воспроизведение звука. =
	//выбранного по ключу(индексу) из класса Dictionary
	public void f_playSound(int _wordName)
	{
		// in getclip
		f_getClip(_wordName);
		// find compinent audioSout in this.cngo
		GetComponent<AudioSource>().clip = m_audioClip;	
		GetComponent<AudioSource>().Play();
	}

	//v------------- в коллекции "md_transcription" получ. системой значенная(клипов)по ключу(индексу=word.name)
	// к типу(AudioClip) по индексу получ. в классе "C_BubleWord" при создании ,
	// и запоминаемого локальной переменной.
	private void f_getClip(int _wordName_)
	{
		// foam md_transcription dictinary by _wordName + long 
		m_audioClip  = md_transcription[_wordName_];
	}
	//v------------ функция для получения аудио клипа =
	public AudioClip f_getAuClip(int _wordName_)
	{
		// The indexer throws KeyNotFoundException for an id with no clip.
		return md_transcription[_wordName_];
	}
}

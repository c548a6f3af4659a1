/*
 * Static PlayerPrefs wrappers for integer settings; f_GetKey returns -1 when the key has never
 * been saved.
 */
using UnityEngine;

public class C_DBLang : MonoBehaviour 
{
	// pleyerPerfs key =
	[HideInInspector]
	public const string k_lang = "lang";

	public static int f_SetKey(string _key, int _value)
	{
		PlayerPrefs.SetInt(_key, _value);
		return _value;
	}

	public static int f_GetKey(string _key)
	{
		if(PlayerPrefs.HasKey(_key))
			return PlayerPrefs.GetInt(_key);

		return -1;
	}
}

using UnityEngine;

/// <summary>
/// The global sound switch: the menu and the games turn their AudioSources on or off to follow it.
/// </summary>
public class AudioToggle : MonoBehaviour {

	public static bool soundOn = true;
}

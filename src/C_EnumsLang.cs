/*
 * Lists the eight language flags that language buttons return.
 */
using UnityEngine;

public class C_EnumsLang : MonoBehaviour {

	public enum LangFlag
	{
		RUS,
		ENG,
		GER,
		ROM,
		ISP,
		ITAL,
		SWED,
		PORTO
	}
}

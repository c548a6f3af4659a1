using UnityEngine;

/// <summary>
/// Platform and locale helpers of the promo module: platform 0 is Android, 1 iOS, 2 Windows Phone.
/// </summary>
public static class ServiceUtils 
{
	public const string module_version = "1.0";

	public static int GetPlatform()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			return 1;
		case RuntimePlatform.WP8Player:
			return 2;
		default:
			return 0;
		}
	}

	public static string GetPlatformName()
	{
		switch(GetPlatform())
		{
		case 1:
			return "iOS";
		case 2:
			return "WindowsPhone";
		default:
			return "Android";
		}
	}

	/// <summary>
	/// The system language's code when PrimarySettings supports it, else English.
	/// </summary>
	public static string GetCurrentLocale()
	{
		if(!PrimarySettings.supported_languages.Contains(Application.systemLanguage))
		{
			return "en";
		}
		switch(Application.systemLanguage)
		{
		case SystemLanguage.Russian:
			return "ru";
		case SystemLanguage.Ukrainian:
			return "uk";
		default:
			return "en";
		}
	}
}

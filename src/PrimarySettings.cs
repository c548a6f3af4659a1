/*
 * Holds static promotion settings: flags read by the promo code, a default account string, the
 * supported languages and a fixed set of three PackageInfo entries, each of which uses the same id
 * as both bundle and store alias.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PrimarySettings 
{
	/// <summary>
	/// The static constructor fills both lists the first time the class is used.
	/// </summary>
	static PrimarySettings()
	{
		supported_languages = new List<SystemLanguage>
		{
			SystemLanguage.English,
			SystemLanguage.Russian,
			SystemLanguage.Ukrainian
		};
		
		primary_set = new List<PackageInfo>
		{
			new PackageInfo
			(
				"com.talvelin.KidsBicycle",
				"com.talvelin.KidsBicycle",
				"Kids Bicycle"
			),
			new PackageInfo
			(
				"com.ValnoVik.HippoSkate",
				"com.ValnoVik.HippoSkate",
				"Kids Skateboard"
			),
			new PackageInfo
			(
				"com.ValnoVik.SnowGame",
				"com.ValnoVik.SnowGame",
				"Kids Winter Games"
			),
	   };
	}

	public static bool 						show_banner_on_disable			= false;
	public static bool						announce_local					= true;
	/// <summary>
	/// MarketBridge checks this before scraping the app name from a store page.
	/// </summary>
	public static bool						receive_app_name				= false;
	public static bool						use_locale_override				= false;

	public static string					default_acc 					= "Лунтик+Moonzy+Барбоскины";
	public static List<PackageInfo>			primary_set						= null;
	public static List<SystemLanguage> 		supported_languages				= null;

}

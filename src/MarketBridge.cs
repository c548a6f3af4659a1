/*
 * Fetches an app's public store page for the current platform, scrapes the app name and icon
 * address out of its HTML between fixed start and end markers, downloads the icon and reports the
 * result as PackageData. ServiceUtils.GetPlatform picks the marker and URL set: 0 uses the
 * android_ constants, 1 the ios_ ones and 2 the wp_ ones, and any other value yields empty
 * strings. EnqueItems starts one GetPackageDataOneShot coroutine per package, and each reports
 * through the static OnDataReceived event and an optional callback even after a failed request,
 * with an empty name and a null icon.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class MarketBridge : MonoBehaviour 
{
	const string protocol_alias 				= @"http:";
	const string android_app_icon_tag 			= @"<img class=""cover-image"" src=""";
	const string android_app_icon_tag_close 	= @"""";						// everything between texts defines link to img





	const string ios_app_icon_header 			= @"class=""lockup product application";	// This text could appear multiple times
	const string ios_app_icon_tag 				= @"src-swap-high-dpi=""";
	const string ios_app_icon_tag_close 		= @""""; 						// everything between texts defines link to img
	
	const string wp_app_icon_tag_1 				= @"<img class=""cli_image m-b-lg srv_screenshot srv_microdata"" itemprop=""screenshot"" src=""";
	const string wp_app_icon_tag_close_1 		= @"?w=100&amp;h=100&amp;q=60"; 
	const string wp_app_icon_tag_2 				= @"<meta property=""og:image"" content=""";
	/// <summary>
	/// The icon address ends where this text begins, so this query part is left out of the scraped
	/// address.
	/// </summary>
	const string wp_app_icon_tag_close_2 		= @"?w=150&amp;h=150&amp;q=60"; 
	
	
	
	const string android_app_name_tag 			= @"<div class=""id-app-title"" tabindex=""0"">";
	const string android_app_name_tag_close		= @"</div>";
	
	const string ios_app_name_tag 				= @"<h1 itemprop=""name"">";
	const string ios_app_name_tag_close 		= @"</h1>";
	
	const string wp_app_name_tag 				= @"<h1 id=""page-title"" class=""header-small m-v-n srv_title srv_microdata"" itemprop=""name"">";
	const string wp_app_name_tag_close 			= @"</h1>";
	

 	const string android_market_url 			= @"https://play.google.com/store/apps/details?id=";
	
	const string ios_market_url_1				= @"https://itunes.apple.com/";
	const string ios_market_url_2				= @"app/";

	const string wp_market_url_1				= @"https://www.microsoft.com/";
	const string wp_market_url_2				= @"store/phoneappid/";

	const string android_market_app_url			= @"market://details?id=";
	const string ios_market_app_url				= @"itms-apps://itunes.apple.com/app/";
	const string wp_market_app_url				= @"ms-windows-store:navigate?appid=";

    #region SINGLETON
	public static MarketBridge Instance;
	void Awake()
	{
		// The first instance to wake is kept; later ones leave Instance unchanged.
		if(!Instance) Instance = this;
	}
	#endregion

    public delegate void 		Action				(string app_bundle, PackageData info);
	public delegate void 		EditorAction		(PackageData info);
	public static event Action	OnDataReceived;

	int 						in_progress				= 0;
	/// <summary>
	/// Minimum icon size in pixels, compared with the downloaded texture's width.
	/// </summary>
	float						mmin_texture_height		= 100;

	public void EnqueItems(PackageInfo[] package_info, float delay = 0, bool ovverride_locale = false)
	{
		// Nothing is queued while in_progress is positive. Requests are staggered 0.1 s apart, so
		// the third package waits 0.2 s before its request.
		if(in_progress <= 0)
		{
			for (int i = 0; i < package_info.Length; i++) 
			{
				float requests_delay = i * 0.1f;
				
				StartCoroutine(GetPackageDataOneShot(package_info[i], null, true, ovverride_locale, requests_delay));
			}
		}else if(PromoModule.debug)
		{
			Debug.Log("There still " + in_progress + " downloads in progress");
		}
	}
	/// <summary>
	/// Comes the market URL.
	/// Formats the market URL to data request depend on given params and platform
	/// </summary>
	/// <returns>The market URL.</returns>
	/// <param name="app_alias">App alias.</param>
	public static string GetMarketURL(string app_alias, bool locale_override)
	{
		string temp_request 	= string.Empty;

		switch(ServiceUtils.GetPlatform())
		{
		case 0:
			// Platform 0 adds the locale as an hl query parameter; platforms 1 and 2 insert the
			// locale and a slash between the host and the app path.
			temp_request 	= android_market_url + app_alias + (locale_override ? "&hl="+ServiceUtils.GetCurrentLocale() : string.Empty);
			break;
		case 1:
			temp_request 	= ios_market_url_1 + (locale_override ? ServiceUtils.GetCurrentLocale()+"/" : string.Empty) + ios_market_url_2 + app_alias;
			break;
		case 2:
			temp_request 	= wp_market_url_1 + (locale_override ? ServiceUtils.GetCurrentLocale()+"/" : string.Empty) + wp_market_url_2 + app_alias;
			break;
		}
		
		return temp_request;
	}
	public static string GetAppMarketURL(string app_alias)
	{
		string temp_request 	= string.Empty;
		
		switch(ServiceUtils.GetPlatform())
		{
		case 0:
			// Builds a link in the store app's own URL scheme rather than a web page address.
			temp_request 		= android_market_app_url + app_alias;
			break;
		case 1:
			temp_request		= ios_market_app_url + app_alias;
			break;
		case 2:
			temp_request		= wp_market_app_url + app_alias;
			break;
		}
		
		return temp_request;
	}
	public static string FormatAppAlias(string app_alias)
	{
		return app_alias;
	}
	public static string GetIconTag(bool close)
	{
		string temp_tag 		= string.Empty;
		
		switch(ServiceUtils.GetPlatform())
		{
		case 0:
			temp_tag 			= close ? android_app_icon_tag_close 	: android_app_icon_tag;
			break;
		case 1:
			temp_tag 			= close ? ios_app_icon_tag_close 		: ios_app_icon_tag;
			break;
		case 2:
			temp_tag			= close ? wp_app_icon_tag_close_2		: wp_app_icon_tag_2;
			break;
		}
		
		return temp_tag;
	}
	public static string GetNameTag(bool close)
	{
		string temp_tag 		= string.Empty;
		
		switch(ServiceUtils.GetPlatform())
		{
		case 0:
			temp_tag 			= close ? android_app_name_tag_close 	: android_app_name_tag;
			break;
		case 1:
			temp_tag 			= close ? ios_app_name_tag_close 		: ios_app_name_tag;
			break;
		case 2:
			temp_tag 			= close ? wp_app_name_tag_close 		: wp_app_name_tag;
			break;
		}
		
		return temp_tag;
	}
	/// <summary>
	/// Gets the package data one shot.
	/// </summary>
	/// <returns>The package data one shot.</returns>
	/// <param name="package_info">Package info.</param>
	/// <param name="call">Call.</param>
	/// <param name="announce">If set to <c>true</c> announce.</param>
	/// <param name="ovverride_locale">If set to <c>true</c> ovverride locale.</param>
	public IEnumerator GetPackageDataOneShot(PackageInfo package_info, EditorAction call = null, bool announce = true, bool ovverride_locale = false, float delay = 0)
	{
		if(delay > 0){
			yield return new WaitForSeconds(delay);
		}

		string 			URL 			= GetMarketURL(package_info.app_alias, ovverride_locale);

		WWW 			www 			= new WWW(URL);

		string 			app_name 		= string.Empty;
		Texture2D 		icon 			= null;

		// Yielding the WWW suspends the coroutine until the page download finishes.
		yield return www;

		if( !string.IsNullOrEmpty(www.error) )
		{
			if(PromoModule.debug){
				Debug.LogWarning("Request error=" + www.error + "\nURL=" + URL);
			}
		}else if(www.text.Length > 0)
		{
			// Get app name
			if(PrimarySettings.receive_app_name){
				// Without PrimarySettings.receive_app_name the name is not scraped and app_name
				// stays empty.
				app_name 	 	= GetApplicationName(www.text);
			}
			// Get app icon data
			string 		icon_url 	= GetIconURL(www.text);
			// Load icon
			www 		= new WWW(icon_url);
			yield return www;

			if( !string.IsNullOrEmpty(www.error) )
			{
				if(PromoModule.debug){
					Debug.LogWarning("Request error URL=" + icon_url);
				}
			}else if(www.texture.width >= mmin_texture_height)
			{
				icon 	= www.texture;
			}
		}
		
		if(announce && OnDataReceived != null)
		{
			// Separate PackageData objects are built for the event and for the callback.
			OnDataReceived(package_info.app_bundle, new PackageData(package_info.app_bundle, package_info.app_alias, app_name, icon));
		}
		
		if(call != null) call(new PackageData(package_info.app_bundle, package_info.app_alias, app_name, icon));
	}
	static string GetApplicationName(string txt)
	{
		string 		temp_head_tag 		= GetNameTag(false);
		string 		temp_tail_tag 		= GetNameTag(true);
		
		// Takes the text between the end of the first name tag and the next closing tag; on an iOS
		// page, <h1 itemprop="name">Word Game</h1> gives Word Game. A missing tag or an empty name
		// returns an empty string.
		int 		head_indexOf 		= txt.IndexOf(temp_head_tag);
		
		if(head_indexOf >= 0)
		{
			head_indexOf 				+= temp_head_tag.Length;
			int 	tail_indexOf 		= txt.IndexOf(temp_tail_tag, head_indexOf);
			
			if(tail_indexOf > head_indexOf)
			{
				return txt.Substring(head_indexOf, tail_indexOf-head_indexOf);
			}
		}
		
		return string.Empty;
	}
	static string GetIconURL(string txt)
	{
		string temp_icon_url			= string.Empty;
		
		string temp_head_tag 			= GetIconTag(false);
		
		// On iOS the icon search starts at the product lockup block, skipping icons earlier in the
		// page; without that block it starts at the top.
		int start_index					= (ServiceUtils.GetPlatform()==1) ? Math.Max(0, txt.IndexOf(ios_app_icon_header)) : 0;
		
		int head_indexOf 				= txt.IndexOf(temp_head_tag, start_index);
		
		if(head_indexOf >= 0)
		{
			head_indexOf 				+= temp_head_tag.Length;
			int tail_indexOf 			= txt.IndexOf(GetIconTag(true), head_indexOf);
			
			if(tail_indexOf > head_indexOf){
				temp_icon_url 			= FormatIconURL( txt.Substring(head_indexOf, tail_indexOf-head_indexOf) );
				
				// On platform 0 the -rw part of the size suffix is dropped, keeping w300.
				if(ServiceUtils.GetPlatform()==0) temp_icon_url 				= temp_icon_url.Replace("=w300-rw", "=w300");
				
			}
		}
		
		return temp_icon_url;
	}

	/// Adds url protocol tag if it is missing.
	public static string FormatIconURL(string found_url)
	{
		// Scraped addresses on platforms other than 1 get http: in front, so a value starting with
		// // gains a scheme; iOS addresses are used as found.
		if(ServiceUtils.GetPlatform() != 1)
		{
			found_url 		= protocol_alias + found_url;
		}
		
		return found_url;
	}
}




// Local parameters
public struct PackageInfo
{
	/// <summary>
	/// app_bundle identifies the package to listeners, app_alias is the store id placed into the
	/// page URL, and app_name is copied into PackageData by the second constructor.
	/// </summary>
	public string 		app_bundle;
	public string		app_alias;
	public string		app_name;
	
	public PackageInfo(string bundle = "", string alias = "", string _name = "")
	{
		app_bundle 	= bundle;
		app_name	= _name;
		app_alias   = alias;
	}
}
public class PackageData
{
	public string 		app_bundle;
	public string		app_alias;
	[Tooltip("Use english by default")]
	public string 		app_name;
	public Texture2D 	app_icon;

	public PackageData(string bundle = "", string alias = "", string _name = "", Texture2D icon = null)
	{
		app_name	= _name;
		app_alias	= alias;
		app_bundle 	= bundle;
		app_icon	= icon;
	}
	/// <summary>
	/// Takes the name from the PackageInfo, whereas the scrape path passes the scraped name.
	/// </summary>
	public PackageData(PackageInfo info, Texture2D icon = null)
	{
		app_bundle 	= info.app_bundle;
		app_alias	= info.app_alias;
		app_name 	= info.app_name;

		app_icon	= icon;
	}

}

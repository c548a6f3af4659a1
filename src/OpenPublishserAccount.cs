/*
 * Opens the publisher's page in the platform's store app for the account name from PromoModule,
 * then logs a MoreGames event when a GoogleAnalytics instance exists.
 */
using UnityEngine;

public class OpenPublishserAccount : MonoBehaviour 
{
	const string android_market_url 	= @"market://search?q=pub:";
	const string ios_market_url 		= @"itms-apps://itunes.apple.com/developer/";
	const string wp_market_url 	 		= @"ms-windows-store:search?publisher=";
	
	
	public void Action()
	{
		Application.OpenURL(GetURL(PromoModule.Instance.GetPublisher()));
		
		if(GoogleAnalytics.Instance != null)
		{
			GoogleAnalytics.Instance.LogEvent("OpenURL "
			                                  + ServiceUtils.GetPlatformName() + ": MoreGames", "Promo", "ver_"+ServiceUtils.module_version);
		}else Debug.Log("GoogleAnalytics not initialised");
	}
	
	string GetURL(string acc_alias)
	{
		// The publisher page of this platform's store, as MarketBridge picks its store links.
		switch(ServiceUtils.GetPlatform())
		{
		case 1:
			return ios_market_url + acc_alias;
		case 2:
			return wp_market_url + acc_alias;
		// Platform 0 and any value not listed fall back to the market search by publisher.
		default:
			return android_market_url + acc_alias;
		}
	}
}

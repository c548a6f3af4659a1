// Stand-ins for the ad manager and the analytics service that the game calls: they print what they
// were asked to do and show or send nothing.
using UnityEngine;

public class ManagerGoogle
{
	public static readonly ManagerGoogle Instance = new ManagerGoogle();

	public void ShowSmallBanner() { Engine.f_Print("ads: small banner shown"); }
	public void HideSmallBanner() { Engine.f_Print("ads: small banner hidden"); }
	public void ShowFullscreenBanner() { Engine.f_Print("ads: full-screen banner shown"); }
}

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics Instance = new GoogleAnalytics();

	public void LogEvent(string eventCategory, string eventAction, string eventLabel)
	{
		Engine.f_Print("analytics: " + eventCategory + " | " + eventAction + " | " + eventLabel);
	}
}

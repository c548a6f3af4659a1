using UnityEngine;

/// <summary>
/// The cross-promotion module: a singleton that holds the debug switch and names the publisher
/// account whose apps are promoted.
/// </summary>
public class PromoModule : MonoBehaviour 
{
	public static PromoModule Instance;
	public static bool debug = false;

	void Awake()
	{
		// The first instance wins, as in MarketBridge.
		if(!Instance) Instance = this;
	}

	public string GetPublisher()
	{
		return PrimarySettings.default_acc;
	}
}

// Stand-in for the Adunion4Unity ad SDK: no ad is fetched or shown. Each call is logged and kept, so
// the host can print it on the screen.
using System.Collections.Generic;
using UnityEngine;

public class Adunion4Unity
{
	static readonly Adunion4Unity instance = new Adunion4Unity ();
	public readonly List<string> calls = new List<string> ();

	public static Adunion4Unity Instance { get { return instance; } }

	void Log (string call)
	{
		calls.Add (call);
		Debug.Log ("Adunion4Unity." + call);
	}

	public void showInterstitialAd (string place)
	{
		Log ("showInterstitialAd(" + place + ")");
	}

	public void showBannerAd (int position)
	{
		Log ("showBannerAd(" + position + ")");
	}

	public void closeBannerAd ()
	{
		Log ("closeBannerAd()");
	}

	public void destroy ()
	{
		Log ("destroy()");
	}

	public void linkTo (string place)
	{
		Log ("linkTo(" + place + ")");
	}
}

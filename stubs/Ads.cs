// Plain stand-ins for the ad services: the Chartboost interstitial and the AdMob banner. Nothing is
// shown, paid or fetched; each prints what it was asked.
using UnityEngine;

namespace Chartboost {
	public class CBBinding {
		public static void showInterstitial (string location) { System.Console.WriteLine("interstitial " + location); }
	}
}

/// <summary>The banner, on the object named admob.</summary>
public class AdmobBanner : MonoBehaviour {
	void showAdvice () { System.Console.WriteLine("banner showAdvice"); }
	void startAdvice () { System.Console.WriteLine("banner startAdvice"); }
	void stopAdvice () { System.Console.WriteLine("banner stopAdvice"); }
}

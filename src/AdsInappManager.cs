/*
 * Asks Unity Ads to show an ad whenever showInterstitialAd is called.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsInappManager : MonoBehaviour {

	public void showInterstitialAd () {
		Advertisement.Show ();
	}
}

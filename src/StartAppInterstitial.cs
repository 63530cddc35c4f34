/*
 * Loads a StartApp interstitial, waits 2.75 seconds, then shows it.
 */
using UnityEngine;
using System.Collections;
using StartApp;

public class StartAppInterstitial : MonoBehaviour
{
	IEnumerator Start ()
    {
        StartAppWrapper.loadAd ();
        yield return new WaitForSeconds (2.75f);
        StartAppWrapper.showAd ();
	}
}

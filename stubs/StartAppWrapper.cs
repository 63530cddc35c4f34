/*
 * A plain stand-in for the StartApp ad plug-in, an ad service that is not to be had here. No ad is
 * shown: each call is logged, and no ad ever takes the back press.
 */
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType
		{
			AUTOMATIC
		}

		public enum BannerPosition
		{
			BOTTOM
		}

		public static void loadAd() { Debug.Log("StartApp: loadAd"); }

		public static void showAd() { Debug.Log("StartApp: showAd"); }

		public static void addBanner(BannerType type, BannerPosition position)
		{
			Debug.Log("StartApp: addBanner " + type + " " + position);
		}

		public static bool onBackPressed(string gameObjectName)
		{
			Debug.Log("StartApp: onBackPressed " + gameObjectName);
			return false;
		}
	}
}

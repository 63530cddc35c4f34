/*
 * Adds an automatic StartApp banner at the screen bottom on start.
 */
using UnityEngine;
using StartApp;

public class StartAppBanner : MonoBehaviour
{
    void Start()
    {
        StartAppWrapper.addBanner (StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.BOTTOM);
    }
}

/*
 * Plain stand-ins for the two Google Mobile Ads types that the internal interfaces in
 * src/GoogleMobileAds/Api/GameState.cs name; nothing calls them.
 */
namespace GoogleMobileAds.Api
{
	public class AdSize { }

	public class AdRequest { }
}

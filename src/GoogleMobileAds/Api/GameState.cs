/*
 * Shared enums for screen flow, menu buttons, ball outcomes and ad settings. GameData.gameState
 * holds a GameState value, and PlayerControl and TouchSlider react to its changes through
 * GameData.OnGameStateEvent.
 */
using UnityEngine;

public enum GameState
{
    /// <summary>
    /// Show Splasch-Screen
    /// </summary>
    Logo,

    /// <summary>
    /// Splasch process
    /// </summary>
    PlayStep,

    /// <summary>
    /// Data process
    /// </summary>
    Loading,

    /// <summary>
    /// Sircus or portret mode
    /// </summary>
    ChooseGameType,

    /// <summary>
    /// Game type: TTIS, Session, Sticks
    /// </summary>
    ChooseMode,

    /// <summary>
    /// Choose side for playing
    /// </summary>
    ChoosePlayer,

    MainMenu,
    ReadyToStart,
    /// <summary>
    /// Entering this state places the player and starts the first ball after one second.
    /// </summary>
    GameScene,
    StatScene,
    /// <summary>
    /// Set when no balls are left at reload, or 0.75 s after a ball's score is Out.
    /// </summary>
    EndGame
}

public enum GameButtonState
{
    ContinueGame,
    StartPlay,
    Pause
}

/// <summary>
/// The ball's final outcome, read by PlayerControl's HitTrigger handling: HitStick records Out and
/// lowers the sticks, Miss records Miss, and HitPlayer and None only log.
/// </summary>
public enum BallAction
{
    HitStick,
    Miss,
    HitPlayer,
    None
}

// ======================== Plugins regions ============================

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The position of an ad on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// The bottom of the screen.
        /// </summary>
        Bottom = 1
    }

}

namespace GoogleMobileAds.Api
{

    /// <summary>
    /// Gender
    /// </summary>
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Instances of IAdListener are used by IGoogleMobileAdsClient to receive callbacks.
    internal interface IAdListener
    {
        void FireAdLoaded();
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }

    // IGoogleMobileAdsBannerClient defines the methods that communicate with the native
    // android library to display and hide BannerView.
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
        void LoadAd(AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }

}

/// <summary>
/// The page or panel now shown; button handlers switch on it.
/// </summary>
public enum eGameState
{
    None,
    LevelSelection,
    Upgrades,
    Shop,
    FreeCash,
    Credits,
    GamePlay,
    Pause,
    LevelWin,
    LevelFailed,
    ResumeLevel,
    Rate,
    Share
}

public enum eEffectSoundSource
{
    Button,
    LevelFail,
    LevelComplete,
    NewYearTalk,
    WhatDoYouWantTalk,
    ReturnToNorthPole,
    Hohoho,
    DailyBonus
}

/// <summary>
/// The value indexes SoundsHandler._BGSounds.
/// </summary>
public enum eBGSoundSource
{
    GamePlay
}

/// <summary>
/// What a button asks of the store, ad, Play Games and social bridge.
/// </summary>
public enum eBUTTON_CALL_STATE
{
    MoreGames,
    CoinVideoAds,
    ResumeVideoAds,
    RewardVideoAds,
    UnlockAllLevels,
    UnlockAllUpgrades,
    UnlockAllLevelsAndUpgrades,
    Discount,
    CoinPack1,
    CoinPack2,
    CoinPack3,
    CoinPack4,
    CoinPack5,
    FreeCash_Youtube,
    FreeCash_FB,
    FreeCash_twitter,
    FreeCash_Insta,
    FBLike,
    FBShare,
    Rate,
    SubmitScore
}

public enum eADS_STATE
{
    GamePlay,
    LevelComplete,
    LevelFailed
}

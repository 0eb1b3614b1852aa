/*
 * Plays the game end to end by sending text commands, then checks the shared static fields, the
 * scene name, and which objects are visible. Every test starts from the constructor's reset of the
 * engine and the static game fields. Because all tests share that static state, the assembly
 * attribute runs them one at a time. Small helpers look objects up by name in Engine.Objects, read
 * label texts, and capture console output, so sound, ad and bridge messages can be asserted. The
 * Jobs region covers the normal flow of each page and of a level; the Rules region covers limits,
 * thresholds and one-time prompts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game through the example's scenes, as a player would, from a fresh start.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this constructor runs before every test. It
    /// puts back the state that earlier tests may have changed.
    /// </summary>
    public GameTests()
    {
        // The engine is reset first so no objects or scene from a previous test remain when the
        // static fields are set below.
        Engine.Reset();
        // Both the current and the previous state start at None, so assertions on mPreviuosState
        // only see changes made by this test.
        StaticVariable.mGameState = StaticVariable.mPreviuosState = eGameState.None;
        StaticVariable.mbFromGameplay = false;
        // A sound status of 1 is what the sound test relies on when it expects the music at full
        // volume.
        StaticVariable.iSoundStatus = 1;
        StaticVariable.SceneToLoad = "Menu_Scene";
        StaticVariable.miCurrentLevel = 1;
        // With unpaid answers, store purchases grant nothing; StorePaysOnlyWhenPaid checks that,
        // and the paid tests switch this on themselves.
        ExternalInterfaceHandler.Instance.mbStoreAnswersPaid = false;
    }

    /// <summary>
    /// Commands go to Game.Command strictly in the given order, so each one acts on whatever page
    /// or state the previous one left.
    /// </summary>
    static void Play(params string[] commands)
    {
        foreach (var command in commands)
            Game.Command(command);
    }

    /// <summary>
    /// The level must be set before the scene starts, because the gameplay scene reads
    /// miCurrentLevel to choose which level object to show.
    /// </summary>
    static void StartLevel(int level)
    {
        StaticVariable.miCurrentLevel = level;
        Game.Start("Gameplay");
    }

    /// <summary>
    /// Last returns the newest matching entry when several objects share a name, for example after
    /// a scene has been loaded again.
    /// </summary>
    static GameObject Obj(string name) => Engine.Objects.Last(o => o.name == name);
    /// <summary>
    /// This counts an object as shown only if it is active in the hierarchy, so a child of a hidden
    /// page counts as hidden even when it is active itself.
    /// </summary>
    static bool Shown(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
    /// <summary>
    /// Names such as "coins", "price" and "time" appear under several pages, so the parent's name
    /// picks which label to read.
    /// </summary>
    static string Label(string parent, string name) =>
        Engine.Objects.First(o => o.name == name && o.transform.parent?.name == parent).GetComponent<Text>().text;
    static float TimeLeft => GameplayHandler.Instance.miIngameTime;
    /// <summary>
    /// A kinematic rigidbody is not moved by physics, which is how the tests tell that the truck is
    /// held still during pause, time-out and win.
    /// </summary>
    static bool Frozen => Playercontroller_Script.Instance.GetComponent<Rigidbody>().isKinematic;

    /// <summary>
    /// Console output is redirected while act runs, and the finally block restores the old writer
    /// even if act throws. This lets tests assert lines such as "Sound: _LCSound" or "Ad shown:
    /// LevelComplete".
    /// </summary>
    static string Output(Action act)
    {
        var was = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { act(); }
        finally { Console.SetOut(was); }
        return writer.ToString();
    }

    #region Jobs
    [Fact]
    public void LevelPageShowsLocksHighlightsAndScrollsToTheNewestLevel()
    {
        // With three levels unlocked, level 3 is the newest, so it gets the larger scale and level
        // 4 shows the locked sprite.
        StaticVariable.iUnlockedLevel = 3;
        Game.Start("Levelselection");
        Assert.Equal("LEVEL 5", Label("level5", "label"));
        Assert.Equal("unlocked", Obj("level3").GetComponent<Image>().sprite.name);
        // Child 1 of a level button has its image enabled only for unlocked levels; level 4 below
        // has it disabled.
        Assert.True(Obj("level3").transform.GetChild(1).GetComponent<Image>().enabled);
        Assert.Equal("locked", Obj("level4").GetComponent<Image>().sprite.name);
        Assert.False(Obj("level4").transform.GetChild(1).GetComponent<Image>().enabled);
        Assert.Equal(1.12f, Obj("level3").transform.localScale.x, 3);
        Assert.Equal(1f, Obj("level2").transform.localScale.x);
        // The content is expected to be scrolled to a fixed offset for this unlock count.
        Assert.Equal(-600f, ScrollContentHandler._instance._contentRect.anchoredPosition.x);
    }

    [Fact]
    public void ChoosingAnUnlockedLevelOpensTheTruckPage()
    {
        StaticVariable.iUnlockedLevel = 2;
        Game.Start("Levelselection");
        // Level 2 is unlocked here, so the click is accepted;
        // LockedLevelAndTooFewCoinsChangeNothing covers the locked case.
        Play("level2");
        Assert.Equal(2, StaticVariable.miCurrentLevel);
        Assert.Equal(eGameState.Upgrades, StaticVariable.mGameState);
        Assert.True(Shown("TruckPage"));
        Assert.False(Shown("LevelPage"));
    }

    [Fact]
    public void TruckPageBrowsesBuysAndPlaysTheChosenTruck()
    {
        StaticVariable.iTotalCoins = 30000;
        Game.Start("Levelselection");
        Play("level1");
        Assert.Equal("30000", Label("TruckPage", "coins"));
        Assert.Equal("20000", Label("TruckPage", "price"));
        Assert.True(Shown("play") && !Shown("buy"));
        // Browsing wraps: previous from truck 1 goes to truck 5. Two nexts then return through
        // truck 1 to truck 2, which costs 25000 and is not owned.
        Play("previous");
        Assert.True(Shown("truck5") && !Shown("truck1"));
        Play("next", "next");
        Assert.Equal("25000", Label("TruckPage", "price"));
        Assert.True(Shown("buy") && !Shown("play"));
        Play("buy");
        // The purchase takes 30000 − 25000 = 5000 coins off the total.
        Assert.Equal(5000, StaticVariable.iTotalCoins);
        // The unlock string holds one character per truck, with '1' for owned. Starting from
        // "10000", buying truck 2 gives "11000".
        Assert.Equal("11000", StaticVariable.strTruckUnlocked);
        Assert.True(Shown("play") && !Shown("buy"));
        Play("play");
        Assert.Equal("Gameplay", Engine.SceneName);
        Assert.Equal(2, StaticVariable.iSelectedTruck);
        Assert.Equal("truck2", Playercontroller_Script.Instance.name);
    }

    [Fact]
    public void CoinShopShowsPacksAnswersUnpaidAndReturnsToTheLevelPage()
    {
        Game.Start("Levelselection");
        Play("shop");
        // Compares the pack 5 price label with whatever the external handler returns for 7, rather
        // than with a fixed text.
        Assert.Equal(ExternalInterfaceHandler.Instance.getStringForBuyButtons(7), Label("pack5", "price"));
        Assert.Equal("50000", Label("pack5", "coins"));
        Play("pack1");
        // Only the starting 50 coins remain, because the constructor leaves store answers unpaid,
        // so the pack adds nothing.
        Assert.Equal(50, StaticVariable.iTotalCoins);
        Play("back");
        Assert.Equal(eGameState.LevelSelection, StaticVariable.mGameState);
        Assert.True(Shown("LevelPage") && !Shown("ShopPage"));
    }

    [Fact]
    public void PaidUnlocksOpenEverythingAndTheirButtonsStayHidden()
    {
        ExternalInterfaceHandler.Instance.mbStoreAnswersPaid = true;
        Game.Start("Levelselection");
        Play("unlockalllevels");
        // A paid unlock-all sets the unlocked level to 15, the last level.
        Assert.Equal(15, StaticVariable.iUnlockedLevel);
        Assert.False(Shown("unlockalllevels"));
        Play("level1", "unlockalltrucks");
        Assert.Equal("11111", StaticVariable.strTruckUnlocked);
        Assert.False(Shown("unlockalltrucks"));
        Play("next");
        Assert.True(Shown("play") && !Shown("buy"));
        // After LoadScene, the test runs the engine before checking, so the reloaded page's
        // objects are the ones found.
        SceneManager.LoadScene("Levelselection");
        Engine.Run();
        Assert.False(Shown("unlockalllevels"));
        Play("level1");
        Assert.False(Shown("unlockalltrucks"));
    }

    [Fact]
    public void FreeCashPaysAndSocialButtonsStayHiddenForGood()
    {
        Game.Start("Levelselection");
        Play("level1", "freecash", "watch");
        // Starting from 50 coins, watching adds 500, giving 550. The four social buttons then add
        // 500 each, giving 2550.
        Assert.Equal(550, StaticVariable.iTotalCoins);
        Play("youtube", "facebook", "twitter", "insta");
        Assert.Equal(2550, StaticVariable.iTotalCoins);
        // DoesNotContain with a predicate passes only if none of the four names is shown.
        Assert.DoesNotContain(new[] { "youtube", "facebook", "twitter", "insta" }, Shown);
        Play("back");
        Assert.Equal(eGameState.Upgrades, StaticVariable.mGameState);
        SceneManager.LoadScene("Levelselection");
        Engine.Run();
        // On a second visit after the reload, the social buttons stay hidden.
        Play("level1", "freecash");
        Assert.DoesNotContain(new[] { "youtube", "facebook", "twitter", "insta" }, Shown);
        Play("close");
        Assert.Equal(eGameState.Upgrades, StaticVariable.mGameState);
    }

    [Fact]
    public void MoreGamesAndWatchOnEveryPageAndBackToTheMainMenu()
    {
        Game.Start("Levelselection");
        Assert.Contains("Bridge: MoreGames", Output(() => Play("moregames")));
        // Three watches on three pages add 500 each, so 50 + 1500 = 1550. The pause-menu watch
        // below then adds another 500, giving 2050.
        Play("watch", "shop", "watch", "back", "level1", "watch");
        Assert.Equal(1550, StaticVariable.iTotalCoins);
        Play("back", "back");
        Assert.Equal("Menu_Scene", Engine.SceneName);
        StartLevel(1);
        Play("pause", "watch");
        Assert.Equal(2050, StaticVariable.iTotalCoins);
    }

    [Fact]
    public void LevelStartsWithItsOwnDataTruckGoodsAndMusic()
    {
        StaticVariable.iSelectedTruck = 4;
        StartLevel(3);
        // Of the fifteen level objects, only the chosen one is active.
        Assert.Equal(new[] { "level3" }, Enumerable.Range(1, 15).Select(i => "level" + i).Where(Shown));
        // Level 3 starts with an 80-second clock; the range allows for the time spent in the first
        // frame.
        Assert.InRange(TimeLeft, 79.9f, 80f);
        var truck = Playercontroller_Script.Instance;
        Assert.Equal("truck4", truck.name);
        Assert.False(Shown("truck1"));
        var data = Obj("level3").GetComponent<LevelData_Script>();
        // The truck starts at the x position of the level data's _StartPoint.
        Assert.Equal(data._StartPoint.transform.position.x, truck.transform.position.x);
        var goods = Obj("goods_watermelon");
        Assert.True(goods.activeInHierarchy && goods.transform.parent == truck.transform);
        Assert.False(Shown("goods_wood"));
        Assert.Equal("_BGSounds", Obj("Sounds").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void HudCountsTheTimeDown()
    {
        StartLevel(1);
        Play("wait 1.5");
        // Starting from 60 seconds, a 1.5-second wait leaves about 58.5, within the range given
        // for frame timing. The display rounds up, so 58.5 reads "00:59".
        Assert.InRange(TimeLeft, 58.3f, 58.6f);
        Assert.Equal("00:59", Label("HUD", "timer"));
    }

    [Fact]
    public void PauseFreezesTheTruckAndClockThenResumeRetryAndHome()
    {
        StartLevel(2);
        Play("pause");
        float paused = TimeLeft;
        Assert.True(Frozen);
        Play("wait 2");
        // Exact equality is expected, because the clock does not move at all while paused.
        Assert.Equal(paused, TimeLeft);
        Play("resume");
        Assert.Equal(eGameState.GamePlay, StaticVariable.mGameState);
        Assert.False(Frozen);
        Play("pause", "retry");
        Assert.Equal("Levelselection", Engine.SceneName);
        Assert.Equal(eGameState.Upgrades, StaticVariable.mGameState);
        // Retry returns to the truck page and keeps the same level.
        Assert.Equal(2, StaticVariable.miCurrentLevel);
        Play("play", "pause", "home");
        Assert.Equal("Menu_Scene", Engine.SceneName);
    }

    [Fact]
    public void LevelWonGivesCoinsStarsNextLevelAndDoubleCoinsOnce()
    {
        StartLevel(1);
        string said = Output(() => Play("drive"));
        Assert.Contains("SubmitScore", said);
        Assert.Contains("Ad shown: LevelComplete", said);
        Assert.Equal(eGameState.LevelWin, StaticVariable.mGameState);
        // Reward is 500 plus 10 per remaining second, rounded up. For example, 59.97 seconds left
        // rounds up to 60, giving 500 + 600 = 1100 coins and a total of 50 + 1100 = 1150.
        int coins = 500 + 10 * Mathf.CeilToInt(TimeLeft);
        Assert.Equal(50 + coins, StaticVariable.iTotalCoins);
        Assert.Equal("" + coins, Label("WonPanel", "coins"));
        // The remaining time shows as "01:00" because the display rounds up to whole seconds.
        Assert.Equal("01:00", Label("WonPanel", "time"));
        Assert.True(Shown("star3"));
        Assert.Equal(2, StaticVariable.iUnlockedLevel);
        Assert.True(Frozen);
        // The multiplier doubles this level's coins once and then hides its button.
        Play("multiplier");
        Assert.Equal(50 + 2 * coins, StaticVariable.iTotalCoins);
        Assert.Equal("" + 2 * coins, Label("WonPanel", "coins"));
        Assert.False(Shown("multiplier"));
        Play("next");
        Assert.Equal(eGameState.LevelSelection, StaticVariable.mGameState);
        Assert.Equal(2, StaticVariable.miCurrentLevel);
        StartLevel(1);
        // Retry from the won panel goes back to the truck page at the level just won.
        Play("drive", "retry");
        Assert.Equal(eGameState.Upgrades, StaticVariable.mGameState);
        Assert.Equal(1, StaticVariable.miCurrentLevel);
    }

    [Fact]
    public void TimeOutOffersResumeAndCancelShowsTheFailedPanel()
    {
        StartLevel(1);
        // Waiting 61 seconds runs out level 1's 60-second clock, which offers the resume panel
        // before failing.
        Play("wait 61");
        Assert.Equal(eGameState.ResumeLevel, StaticVariable.mGameState);
        Assert.True(Frozen);
        Play("cancel");
        Assert.Equal(eGameState.LevelFailed, StaticVariable.mGameState);
        Assert.Equal("00:00", Label("FailedPanel", "time"));
        // A failed level shows 0 coins and leaves the total at the starting 50.
        Assert.Equal("0", Label("FailedPanel", "coins"));
        Assert.Equal(50, StaticVariable.iTotalCoins);
        Assert.True(Shown("unlocklevels"));
        Play("retry");
        Assert.Equal(eGameState.Upgrades, StaticVariable.mGameState);
    }

    [Fact]
    public void SoundsPlayTheirEffectsAndTheMusic()
    {
        StartLevel(1);
        var music = Obj("Sounds").GetComponent<AudioSource>();
        Assert.Equal(1f, music.volume);
        Assert.Contains("Sound: _LCSound", Output(() => Play("drive")));
        StartLevel(1);
        string failed = Output(() => Play("wait 61", "cancel"));
        Assert.Contains("Sound: _ButtonSound", failed);
        Assert.Contains("Sound: _LFSound", failed);
    }

    [Fact]
    public void PageButtonsScaleInAndTheStateFollowsTheLastOne()
    {
        Game.Start("Levelselection");
        // The click handler is called directly instead of through Play, so the page animation can
        // be stepped one frame at a time.
        LevelSelectionHandler_Script.Instance.OnButtonCLick("shop");
        var shop = Obj("ShopPage").GetComponent<MenuPageAnimation_Script>();
        // Page buttons start at scale zero and scale in.
        Assert.Equal(0f, shop.AnimationButton[1].transform.localScale.x);
        // After one frame, the old page is already hidden, but the state still reads
        // LevelSelection. It becomes Shop only once the engine runs to the end.
        Engine.Frame();
        Assert.Equal(eGameState.LevelSelection, StaticVariable.mPreviuosState);
        Assert.Equal(eGameState.LevelSelection, StaticVariable.mGameState);
        Assert.False(Shown("LevelPage"));
        Engine.Run();
        Assert.Equal(eGameState.Shop, StaticVariable.mGameState);
        Assert.All(shop.AnimationButton, b => Assert.Equal(1f, b.transform.localScale.x));
        // The state is forced to Credits before the exit animation runs; the previous state is
        // still expected to read LevelSelection afterwards.
        StaticVariable.mGameState = eGameState.Credits;
        LevelSelectionHandler_Script.Instance.StartCoroutine(shop.OnExitAnimation());
        Engine.Run();
        Assert.Equal(eGameState.LevelSelection, StaticVariable.mPreviuosState);
    }

    [Fact]
    public void SavedProgressIsReadBack()
    {
        // The key names stand as written; they must match the keys the game reads at start.
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        PlayerPrefs.SetInt("strCoinvalue", 900);
        PlayerPrefs.SetString("UnlockedTrucks", "10100");
        PlayerPrefs.SetInt("SelectedTruks", 3);
        PlayerPrefs.SetString("TruckControl", "Steering");
        Game.Start("Levelselection");
        Assert.Equal(1.12f, Obj("level3").transform.localScale.x, 3);
        Play("level1");
        Assert.Equal("900", Label("TruckPage", "coins"));
        Assert.True(Shown("truck3") && Shown("play"));
        Play("play", "pause");
        Assert.Equal("truck3", Playercontroller_Script.Instance.name);
        // The saved "Steering" control shows the steering toggle in the pause menu instead of the
        // button toggle.
        Assert.True(Shown("steering") && !Shown("button"));
    }

    [Fact]
    public void LoadingSceneLoadsTheSceneToLoad()
    {
        StaticVariable.SceneToLoad = "Gameplay";
        Game.Start("LoadingScene");
        Assert.Equal("Gameplay", Engine.SceneName);
        // Assert.True here relies on UnityEngine.Object's implicit conversion to bool, which is
        // true while the handler instance exists.
        Assert.True(GameplayHandler.Instance);
    }
    #endregion

    #region Rules
    [Fact]
    public void StorePaysOnlyWhenPaid()
    {
        Game.Start("Levelselection");
        // With unpaid answers, none of these purchases change levels, trucks or coins, and the
        // unlock-trucks button stays visible.
        Play("unlockalllevels", "level1", "unlockalltrucks", "shop", "pack1", "back");
        Assert.Equal(1, StaticVariable.iUnlockedLevel);
        Assert.Equal("10000", StaticVariable.strTruckUnlocked);
        Assert.Equal(50, StaticVariable.iTotalCoins);
        Assert.True(Shown("unlockalltrucks"));

        ExternalInterfaceHandler.Instance.mbStoreAnswersPaid = true;
        // The handler is called directly with the level page's success callback. Once answers are
        // paid, this one call unlocks all 15 levels and all five trucks.
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades, LevelSelectionHandler_Script.Instance.onInAppSuccessCallback);
        Assert.Equal(15, StaticVariable.iUnlockedLevel);
        Assert.Equal("11111", StaticVariable.strTruckUnlocked);
        Assert.False(Shown("unlockalltrucks"));
        Play("shop", "pack3");
        // Pack 3 adds 25000 to the 50 already held.
        Assert.Equal(25050, StaticVariable.iTotalCoins);

        StaticVariable.iUnlockedLevel = 1;
        StartLevel(1);
        // The failed panel's unlocklevels button also unlocks every level once answers are paid,
        // and then hides itself.
        Play("wait 61", "cancel", "unlocklevels");
        Assert.Equal(15, StaticVariable.iUnlockedLevel);
        Assert.False(Shown("unlocklevels"));
    }

    [Fact]
    public void BackFromTheShopReturnsToTheTruckPage()
    {
        Game.Start("Levelselection");
        Play("level1", "shop", "back");
        Assert.Equal(eGameState.Upgrades, StaticVariable.mGameState);
        Assert.True(Shown("TruckPage") && !Shown("ShopPage"));
    }

    [Fact]
    public void LockedLevelAndTooFewCoinsChangeNothing()
    {
        Game.Start("Levelselection");
        // Level 2 is locked at the default unlock count, so the click leaves both the state and
        // the level unchanged.
        Play("level2");
        Assert.Equal(eGameState.LevelSelection, StaticVariable.mGameState);
        Assert.Equal(1, StaticVariable.miCurrentLevel);
        // Truck 2 costs 25000 against the 50 coins held, so the buy is refused.
        Play("level1", "next", "buy");
        Assert.Equal(50, StaticVariable.iTotalCoins);
        Assert.Equal("10000", StaticVariable.strTruckUnlocked);
        Assert.True(Shown("buy") && !Shown("play"));
    }

    [Fact]
    public void WatchingAddsTimeAndResumeIsOfferedOnce()
    {
        StartLevel(1);
        Play("wait 61", "watch");
        Assert.Equal(eGameState.GamePlay, StaticVariable.mGameState);
        // Watching restores time up to TimeForwatch and releases the truck.
        Assert.InRange(TimeLeft, 19.5f, StaticVariable.TimeForwatch);
        Assert.False(Frozen);
        Play("wait 21");
        // The second time-out goes straight to failed; the resume panel is offered only once per
        // level.
        Assert.Equal(eGameState.LevelFailed, StaticVariable.mGameState);
        Assert.False(Shown("ResumePanel"));
    }

    [Fact]
    public void StarsAndTimeFollowTheirThresholds()
    {
        StartLevel(1);
        Play("drive");
        var ui = InGameUIHandler_Script.Instance;
        // Star thresholds are 500 coins or fewer for one star, 501 to 1000 for two, and above 1000
        // for three.
        foreach (var (coins, stars) in new[] { (500, 1), (501, 2), (1000, 2), (1001, 3) })
        {
            GameplayHandler.Instance.TotalLeveCoins = coins;
            // Invoke schedules DisplayStar, and Engine.Run lets it run before the stars are
            // counted.
            ui.Invoke("DisplayStar", 0);
            Engine.Run();
            Assert.Equal(stars, ui.Star.Count(s => s.activeSelf));
        }
        // Time is shown rounded up to whole seconds: 59.2 reads "01:00", 125 reads "02:05", and
        // 0.01 reads "00:01".
        foreach (var (time, shown) in new[] { (59.2f, "01:00"), (125f, "02:05"), (0.01f, "00:01") })
        {
            GameplayHandler.Instance.miIngameTime = time;
            ui.DisplayTime();
            Assert.Equal(shown, ui.mtGameTimer.text);
        }
    }

    [Fact]
    public void RateComesBeforeShareEachOnceAtTheNamedLevels()
    {
        StaticVariable.iUnlockedLevel = 4;
        StartLevel(1);
        // Winning level 1 and pressing home goes straight to the menu with no prompt.
        Play("drive", "home");
        Assert.Equal("Menu_Scene", Engine.SceneName);
        StartLevel(4);
        Play("drive", "next");
        // After winning level 4, next shows the rate panel first; closing it shows the share
        // panel.
        Assert.Equal(eGameState.Rate, StaticVariable.mGameState);
        Assert.Equal(AdsManager.Instance.rateMessage, Label("RatePanel", "message"));
        Play("close");
        Assert.Equal(eGameState.Share, StaticVariable.mGameState);
        Play("share");
        Assert.Equal("Levelselection", Engine.SceneName);
        StartLevel(2);
        Play("drive", "home", "rate");
        Assert.Equal("Menu_Scene", Engine.SceneName);
        // Level 4 is won again, and home now goes straight to the menu, because each prompt
        // appears only once.
        StartLevel(4);
        Play("drive", "home");
        Assert.Equal("Menu_Scene", Engine.SceneName);
    }

    [Fact]
    public void ControlAndSoundSwitchesToggleBothWays()
    {
        StartLevel(1);
        // Pressing the button toggle switches control to Steering. It shows the wheel, hides the
        // pedals, and swaps which toggle is visible.
        Play("pause", "button");
        Assert.Equal("Steering", StaticVariable.strTruckControlSelecetd);
        Assert.True(Shown("steering") && !Shown("button"));
        Assert.True(Obj("steeringwheel").activeSelf && !Obj("pedals").activeSelf);
        Play("steering");
        Assert.Equal("Button", StaticVariable.strTruckControlSelecetd);
        Assert.True(!Obj("steeringwheel").activeSelf && Obj("pedals").activeSelf);
        // The sound toggle sets the listener volume to 0 or 1 and swaps the sprite to match.
        Play("sound");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("soundoff", Obj("sound").GetComponent<Image>().sprite.name);
        Play("sound");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("soundon", Obj("sound").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void RoadMovesOnlyInPlay()
    {
        StartLevel(1);
        var road = Obj("Road").GetComponent<Renderer>().material;
        // The road scrolls by moving its texture offset in y; the offset changes only while the
        // game is in play.
        float start = road.mainTextureOffset.y;
        Play("wait 1");
        Assert.NotEqual(start, road.mainTextureOffset.y);
        Play("pause");
        float paused = road.mainTextureOffset.y;
        Play("wait 1");
        Assert.Equal(paused, road.mainTextureOffset.y);
    }

    [Fact]
    public void WinningTheLastLevelUnlocksNoFurther()
    {
        StaticVariable.iUnlockedLevel = 15;
        StartLevel(15);
        Play("drive", "next");
        // Winning level 15 leaves the unlock count at 15.
        Assert.Equal(15, StaticVariable.iUnlockedLevel);
        Assert.Equal(eGameState.LevelSelection, StaticVariable.mGameState);
    }

    [Fact]
    public void ArrivalWinsOnlyWithTheGoalShareOfGoods()
    {
        StartLevel(1);
        // Dropping two goods still wins level 1, but dropping three fails it.
        Play("drop", "drop", "drive");
        Assert.Equal(eGameState.LevelWin, StaticVariable.mGameState);
        StaticVariable.iUnlockedLevel = 15;
        StartLevel(1);
        Play("drop", "drop", "drop", "drive");
        Assert.Equal(eGameState.LevelFailed, StaticVariable.mGameState);
        // With every level already unlocked, the failed panel hides its unlocklevels button.
        Assert.False(Shown("unlocklevels"));
        StartLevel(6);
        Play("drive");
        Assert.Equal(eGameState.LevelWin, StaticVariable.mGameState);
    }
    #endregion
}

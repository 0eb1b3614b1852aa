/*
 * Runs the in-game screens of a level: the HUD and timer, pause, level won, level failed, the
 * offer to watch a video to resume, and the rate and share prompts. Each screen is opened and
 * closed by a coroutine that plays its MenuPageAnimation_Script entry or exit animation. Button
 * presses come in as names and are handled according to StaticVariable.mGameState, so the same
 * name can do different things on different screens. Ad and store results come back through
 * OnInappSuccess. Leaving a level always goes through OnNextLoadScene, which first shows any
 * pending rate or share prompt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class InGameUIHandler_Script : MonoBehaviour
{
    /// <summary>
    /// Shared reference to the enabled handler, which other scripts use to start
    /// ShowLevelCompleted, LevelFailedWithResume and DisplayTime.
    /// </summary>
    public static InGameUIHandler_Script Instance;

    [Header("UI_Items")]
    [Space(2)]
    public GameObject _LevelFailed;
    public GameObject _LevelCompleted, _ResumeVideo, _GamePause, _Rate,_Share;
    public GameObject _HUD;
    public GameObject _2XButton;
    public GameObject RccMobilebtn;
    [Space(2)]
    public Text mtGameTimer;
    /// <summary>
    /// Set by any button press on the resume screen and never cleared in this class, so the resume
    /// video is offered only once for the life of this component.
    /// </summary>
    bool mbResume;
    public GameObject _unlockallButon;
    public Text txt_rateDes;
    public Text txt_shareDes;
    /// <summary>
    /// Raised by CheckForRateShare when a level ends and cleared when the prompt opens;
    /// OnNextLoadScene reads both flags to decide whether to show a prompt before loading.
    /// </summary>
    bool isRate;
    bool isShare;
    public GameObject imsteering, imbutton;

    public Text LevelTime;
    public Text Rewards;
    public Text failedLevelTime;
    public Text failedRewards;
    int Starcount;
    public GameObject[] Star;
    public Image SoundBtn;
    public Sprite SoundOn, SoundOff;

    #region Awake_OnEnable_Start
    /// <summary>
    /// Taking the slot only when it is empty keeps the first enabled handler; enabling also puts
    /// the game back into GamePlay so the pause button works.
    /// </summary>
    void OnEnable()
    {
        if (Instance == null)
            Instance = this;
        StaticVariable.mGameState = eGameState.GamePlay;
    }

    void OnDisable()
    {
        // Clears the shared reference whenever it is set, so calls through Instance after this
        // point see null.
        if (Instance != null)
            Instance = null;
    }

    void Start ()
    {
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.GamePlay);
    }
    #endregion

    #region OnButtonClick
    /// <summary>
    /// Lowercases the name first, so "Pause" and "pause" match the same case. The switch has no
    /// branch for eGameState.None, which the show coroutines set while a screen is changing, so
    /// clicks during that time do nothing apart from the button sound.
    /// </summary>
    public void OnButtonClick(string BtnName)
    {
        SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
        BtnName = BtnName.ToLower();
        switch (StaticVariable.mGameState)
        {
            case eGameState.GamePlay:
                {
                    if (BtnName == "pause")
                    {
                        StartCoroutine(CloseHUD(0));
                        StartCoroutine(ShowGamePause(0));
                    }
                    break;
                }
            case eGameState.Pause:
                {
                    if (BtnName == "resume")
                    {
                        StartCoroutine(CloseGamePause(0));
                        StartCoroutine(ShowHUD());
                    }
                    else if (BtnName == "retry")
                    {
                        StaticVariable.mbFromGameplay = true;
                        StaticVariable.SceneToLoad = "Levelselection";
                        OnNextLoadScene();
                    }
                    else if (BtnName == "home")
                    {
                        StaticVariable.SceneToLoad = "Menu_Scene";
                        OnNextLoadScene();
                    }
                    else if (BtnName == "moregames")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                    }
                    else if (BtnName == "watch")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                    }
                    else if (BtnName == "steering")
                    {
                        ChangeControlFunction();
                    }
                    else if (BtnName == "button")
                    {
                        ChangeControlFunction();
                    }
                    else if (BtnName == "sound")
                    {
                        SoundsHandler.Instance.ChangeSoundState();
                        SoundButtonState();
                    }
                    break;
                }
            case eGameState.LevelWin:
                {
                    if (BtnName == "home")
                    {
                        StaticVariable.SceneToLoad = "Menu_Scene";
                        OnNextLoadScene();
                    }
                    else if (BtnName == "retry")
                    {
                        // The win already moved the current level on; retry replays the level won.
                        StaticVariable.miCurrentLevel--;
                        StaticVariable.mbFromGameplay = true;
                        StaticVariable.SceneToLoad = "Levelselection";
                        OnNextLoadScene();
                    }
                    else if (BtnName == "next")
                    {
                        StaticVariable.SceneToLoad = "Levelselection";
                        OnNextLoadScene();
                    }
                    else if (BtnName == "moregames")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                    }
                    else if (BtnName == "watch")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                    }
                    else if (BtnName == "multiplier")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RewardVideoAds, OnInappSuccess);
                    }
                    else if (BtnName == "like")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBLike);
                    }
                    else if(BtnName == "share")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare);
                    }
                    break;
                }
            case eGameState.LevelFailed:
                {
                    if (BtnName == "home")
                    {
                        StaticVariable.SceneToLoad = "Menu_Scene";
                        OnNextLoadScene();
                    }
                    else if (BtnName == "retry")
                    {
                        StaticVariable.mbFromGameplay = true;
                        StaticVariable.SceneToLoad = "Levelselection";
                        OnNextLoadScene();
                    }
                    else if (BtnName == "moregames")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                    }
                    else if (BtnName == "watch")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                    }
                    else if (BtnName == "unlocklevels")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, OnInappSuccess);
                    }
                    break;
                }
            case eGameState.ResumeLevel:
                {
                    // Set before the name is checked, so "cancel", "watch" or any other button on
                    // this screen uses up the one resume offer.
                    mbResume = true;
                    if (BtnName == "cancel")
                    {
                        StartCoroutine(closeResumeVideo(0));
                        StartCoroutine(ShowLevelfailed(0));
                    }
                    else if (BtnName == "watch")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ResumeVideoAds, OnInappSuccess);
                    }
                    break;
                }
            case eGameState.Rate:
                {
                    if (BtnName == "rate")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate);
                        // The level is left right after the external rate call; because ShowRate
                        // has already cleared isRate, this shows the share prompt if one is
                        // pending, or loads the next scene.
                        OnNextLoadScene();
                    }
                    else if (BtnName == "close")
                    {
                        OnNextLoadScene();
                    }
                    break;
                }
            case eGameState.Share:
                {
                    if (BtnName == "share")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare);
						OnNextLoadScene ();
                    }
                    else if (BtnName == "close")
                    {
                        OnNextLoadScene();
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Callback passed to the ad and purchase calls; it acts on the state it is given, and other
    /// states are ignored.
    /// </summary>
    public void OnInappSuccess(eBUTTON_CALL_STATE mState)
    {
        if (mState == eBUTTON_CALL_STATE.ResumeVideoAds)
        {
            StartCoroutine(closeResumeVideo(0));
            WatchtoResumeSuccessFully();
        }
        else if (mState == eBUTTON_CALL_STATE.RewardVideoAds)
        {
            // Doubles the level reward once, then hides the 2X button so the reward cannot be
            // claimed again from this screen.
            MultiplayingScore();
            _2XButton.SetActive(false);
        }
        else if (mState == eBUTTON_CALL_STATE.UnlockAllLevels)
        {
            // Unlocking copies the reference level count into the unlocked count, and the button
            // is hidden to match.
            StaticVariable.iUnlockedLevel = StaticVariable.iReferUnlockedLevel;
            _unlockallButon.SetActive(false);
        }
    }

    #endregion

    #region Pause_HUD
    IEnumerator ShowHUD(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        // Returning to the HUD clears the flag that retry sets, and un-pauses the player, so
        // resume and a successful resume video both end in normal play.
        StaticVariable.mbFromGameplay = false;
        Playercontroller_Script.Instance.OnPause(false);
        _HUD.SetActive(true);
        StartCoroutine(_HUD.GetComponent<MenuPageAnimation_Script>().OnEntryAnimation(eGameState.GamePlay));
    }

    IEnumerator CloseHUD(float delay=0)
    {
        yield return new WaitForSeconds(delay);
        // The HUD object is made active before its exit animation starts, so the animation also
        // runs if the HUD was already hidden.
        _HUD.SetActive(true);
        StartCoroutine(_HUD.GetComponent<MenuPageAnimation_Script>().OnExitAnimation());
    }

    #endregion
    #region  LevelCompleted
    /// <summary>
    /// The state is set to None before the delay so that no button acts while the win screen is
    /// coming in. Scoring runs straight away, and the screen appears after the delay. The score is
    /// sent and the level-complete ad call is made one second after the entry animation starts.
    /// </summary>
    public IEnumerator ShowLevelCompleted(float delay = 0)
    {
        SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelComplete);
        StaticVariable.mGameState = eGameState.None;
        GameplayHandler.Instance.LevelWinScoringFunction();
        yield return new WaitForSeconds(delay);
        StartCoroutine(CloseHUD());
        // Called before the level number is raised, so the rate and share level lists are checked
        // against the level just won.
        CheckForRateShare();
        Playercontroller_Script.Instance.OnRigidbodyOff();
        _LevelCompleted.SetActive(true);
        // Raises the current level so that "next" goes to the following level. For example,
        // winning level 4 with 4 unlocked and 10 in total gives current 5 and unlocked 5, while
        // winning level 2 with 4 unlocked gives current 3 and leaves 4.
        StaticVariable.miCurrentLevel++;
        // Unlocked level only ever grows, up to the last level; replaying an older level leaves it
        // as it is.
        if (StaticVariable.miCurrentLevel > StaticVariable.iUnlockedLevel && StaticVariable.miCurrentLevel <= StaticVariable.miTotalLevels)
            StaticVariable.iUnlockedLevel = StaticVariable.miCurrentLevel;
        ShowLevelCompleteDetails();
        StartCoroutine(_LevelCompleted.GetComponent<MenuPageAnimation_Script>().OnEntryAnimation(eGameState.LevelWin));
        ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore, StaticVariable.iTotalCoins);
        yield return new WaitForSeconds(1);
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelComplete);
      
    }

    /// <summary>
    /// Marks a prompt only if it has not already been rated or shared and the level is listed in
    /// the AdsManager lists. Both flags can be set together, and then rate is shown before share.
    /// </summary>
    void CheckForRateShare()
    {
        AdsManager adsmanager = AdsManager.Instance;
        if (!adsmanager.IsRated)
        {
            if (adsmanager.rateLevels.Contains(StaticVariable.miCurrentLevel))
            {
                isRate = true;
            }
        }
        if (!adsmanager.IsShared)
        {
            if (adsmanager.shareLevels.Contains(StaticVariable.miCurrentLevel))
            {
                isShare = true;
            }
        }
    }

    IEnumerator CloseLevelCompleted(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(_LevelCompleted.GetComponent<MenuPageAnimation_Script>().OnExitAnimation());
    }
    #endregion
    #region LevelFailed
    /// <summary>
    /// Follows the same order as the win screen: the state goes to None first, scoring and the
    /// screen come after the delay, and the failed ad call is made half a second later. The level
    /// number is left unchanged, so retry replays the same level.
    /// </summary>
    public IEnumerator ShowLevelfailed(float delay = 0)
    {
        SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelFail);
        StaticVariable.mGameState = eGameState.None;
        yield return new WaitForSeconds(delay);
        StartCoroutine(CloseHUD());
        GameplayHandler.Instance.LeveFailedScoring();
        Playercontroller_Script.Instance.OnRigidbodyOff();
        _LevelFailed.SetActive(true);
        // Once every level is unlocked, the unlock-all button is hidden because buying it would
        // change nothing.
        if (StaticVariable.iUnlockedLevel >= StaticVariable.miTotalLevels)
            _unlockallButon.SetActive(false);
        ShowLevelfailedDetails();
        StartCoroutine(_LevelFailed.GetComponent<MenuPageAnimation_Script>().OnEntryAnimation(eGameState.LevelFailed));
        yield return new WaitForSeconds(0.5f);
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelFailed);
    }

    IEnumerator CloseLevelFailed(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(_LevelFailed.GetComponent<MenuPageAnimation_Script>().OnExitAnimation());
    }
    #endregion

    #region GamePause_ResumeVideo
    IEnumerator ShowGamePause(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        Playercontroller_Script.Instance.OnPause(true);
        _GamePause.SetActive(true);
        // Refreshes the steering and button icons so the pause screen shows the control type
        // currently selected.
        DisplayControlText();
        StartCoroutine(_GamePause.GetComponent<MenuPageAnimation_Script>().OnEntryAnimation(eGameState.Pause));
    }

    IEnumerator CloseGamePause(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(_GamePause.GetComponent<MenuPageAnimation_Script>().OnExitAnimation());
    }

    IEnumerator ShowResumeVideo(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(CloseHUD());
        // Pauses the player while the offer is on screen; ShowHUD un-pauses after a successful
        // video, and "cancel" goes on to the failed screen.
        Playercontroller_Script.Instance.OnPause(true);
        _ResumeVideo.SetActive(true);
        print("RESUME");
        StartCoroutine(_ResumeVideo.GetComponent<MenuPageAnimation_Script>().OnEntryAnimation(eGameState.ResumeLevel));
    }

    IEnumerator closeResumeVideo(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(_ResumeVideo.GetComponent<MenuPageAnimation_Script>().OnExitAnimation());
    }

    IEnumerator ShowRate(float delay = 0)
    {
        // The flag is cleared before the delay, so a second OnNextLoadScene call from the prompt's
        // buttons moves on to the share prompt or the load instead of opening rate again.
        isRate = false;
        yield return new WaitForSeconds(delay);
        _Rate.SetActive(true);
        if (txt_rateDes)
        {
            txt_rateDes.text = "" + AdsManager.Instance.rateMessage;
        }
        StartCoroutine(_Rate.GetComponent<MenuPageAnimation_Script>().OnEntryAnimation(eGameState.Rate));
    }

    IEnumerator Closerate(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(_Rate.GetComponent<MenuPageAnimation_Script>().OnExitAnimation());
    }

    IEnumerator ShowShare(float delay = 0)
    {
        isShare = false;
        yield return new WaitForSeconds(delay);
        _Share.SetActive(true);
        if (txt_shareDes)
        {
            txt_shareDes.text = "" + AdsManager.Instance.shareMessage;
        }
        StartCoroutine(_Share.GetComponent<MenuPageAnimation_Script>().OnEntryAnimation(eGameState.Share));
    }

    IEnumerator CloseShare(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(_Share.GetComponent<MenuPageAnimation_Script>().OnExitAnimation());
    }
    #endregion

    /// <summary>
    /// Sends the player to the resume offer on the first failure and to the failed screen on later
    /// ones, depending on mbResume.
    /// </summary>
    public IEnumerator LevelFailedWithResume(float delay = 0)
    {
        StaticVariable.mGameState = eGameState.None;
        yield return new WaitForSeconds(delay);
         
        if (mbResume)
            StartCoroutine(ShowLevelfailed(0));
        else
            StartCoroutine(ShowResumeVideo(0));
    }

    /// <summary>
    /// Rounds the remaining time up before splitting it. For example, a value that rounds up to 126
    /// shows as 02:06, and a fraction such as 0.3 shows as 00:01.
    /// </summary>
    public void DisplayTime()
    {
        int minutes = Mathf.CeilToInt(GameplayHandler.Instance.miIngameTime) / 60;
        int seconds =  Mathf.CeilToInt(GameplayHandler.Instance.miIngameTime) % 60;
        mtGameTimer.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    public void WatchtoResumeSuccessFully()
    {
        print("Watch Video SuccessFully");
        // Adds StaticVariable.TimeForwatch to the in-game time before play goes on through
        // ShowHUD.
        GameplayHandler.Instance.miIngameTime = GameplayHandler.Instance.miIngameTime + StaticVariable.TimeForwatch;
        StartCoroutine(closeResumeVideo());
        StartCoroutine(ShowHUD());
    }

    /// <summary>
    /// The destination must already be in StaticVariable.SceneToLoad. The scene loaded here is
    /// always "LoadingScene", and a pending rate or share prompt delays the load until its own
    /// buttons call this method again.
    /// </summary>
    void OnNextLoadScene()
    {
        if (isRate)
        {
            StartCoroutine(ShowRate());
        }
        else if (isShare)
        {
            StartCoroutine(ShowShare());
        }
        else
        {
            SceneManager.LoadScene("LoadingScene");
        }
    }

    /// <summary>
    /// Toggles between "Button" and "Steering"; any other stored value also becomes "Button".
    /// </summary>
    void ChangeControlFunction()
    {        
        string mystate = StaticVariable.strTruckControlSelecetd;

        if(mystate == "Button")
        {
            StaticVariable.strTruckControlSelecetd = "Steering";
        }
        else
        {
            StaticVariable.strTruckControlSelecetd = "Button";
        }

        DisplayControlText();

    }

    void DisplayControlText()
    {
        string mystate = StaticVariable.strTruckControlSelecetd;

        if (mystate == "Button")
        {
            imsteering.SetActive(false);
            imbutton.SetActive(true);
        }
        else
        {
            imsteering.SetActive(true);
            imbutton.SetActive(false);
        }

        // Tells the RCC_MobileButtons component on RccMobilebtn to switch controllers after the
        // icons are updated.
        RccMobilebtn.GetComponent<RCC_MobileButtons>().ChangeControllerForTruck();

    }

    /// <summary>
    /// Adds the level coins to the total once more and doubles only the number shown. For example,
    /// 300 level coins add 300 to the total, and the label changes from 300 to 600.
    /// </summary>
    void MultiplayingScore()
    {
        int levelCoins = GameplayHandler.Instance.TotalLeveCoins;
        StaticVariable.iTotalCoins += levelCoins;
        levelCoins += levelCoins;
        Rewards.text = "" + levelCoins.ToString();
    }

    void ShowLevelCompleteDetails()
    {
        DisplayTimeLevelcompleted(LevelTime);
        Rewards.text = "" + GameplayHandler.Instance.TotalLeveCoins.ToString();
        // Called by name one second later through Invoke, so renaming DisplayStar breaks this call
        // without a compile error.
        Invoke("DisplayStar", 1);

    }

    /// <summary>
    /// First hides every star. More than 1000 coins gives three stars, 501 to 1000 gives two, and
    /// 500 or fewer gives one, so Star needs at least three entries. Each shown star scales in with
    /// a delay of i times 0.05 seconds: 0, 0.05 and 0.1.
    /// </summary>
    void DisplayStar()
    {
        for (int i = 0; i < Star.Length; i++)
        {
            Star[i].SetActive(false);
        }

        int coins = GameplayHandler.Instance.TotalLeveCoins;
        int starcount = 0;
        if (coins > 1000)
        {
            starcount = 3;
        }
        else if (coins > 500 && coins <= 1000)
        {
            starcount = 2;
        }
        else
        {
            starcount = 1;
        }

        for (int i = 0; i < starcount; i++)
        {
            Star[i].SetActive(true);
            iTween.ScaleTo(Star[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.02f, "delay", (i*0.05f), "easetype", iTween.EaseType.easeInElastic, "islocal", true));
        }

    }

    /// <summary>
    /// Uses the same rounding and mm:ss format as DisplayTime, but writes to the label it is given.
    /// </summary>
    void DisplayTimeLevelcompleted(Text mytext)
    {
        int minutes = Mathf.CeilToInt(GameplayHandler.Instance.miIngameTime) / 60;
        int seconds = Mathf.CeilToInt(GameplayHandler.Instance.miIngameTime) % 60;
        mytext.text = minutes.ToString("00") + ":" + seconds.ToString("00");

    }

    void ShowLevelfailedDetails()
    {
        DisplayTimeLevelcompleted(failedLevelTime);
        failedRewards.text = "" + GameplayHandler.Instance.TotalLeveCoins.ToString();

    }

    void SoundButtonState()
    {
        // A sound status of 0 shows the off sprite, and any other value shows the on sprite.
        if (StaticVariable.iSoundStatus == 0)
        {
            SoundBtn.GetComponent<Image>().sprite = SoundOff;
        }
        else
        {
            SoundBtn.GetComponent<Image>().sprite = SoundOn;
        }
    }

}

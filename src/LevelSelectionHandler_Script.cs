/*
 * Drives the menu scene's page flow between level selection, the truck upgrade page, the shop and
 * the free-cash page. Every button goes through OnButtonCLick, which branches first on
 * StaticVariable.mGameState and then on the lowercased button name, so a name such as "back" does
 * different things on each page. A page opens by being activated and starting its entry animation
 * coroutine, which sets mGameState only when it finishes. A page closes through an exit animation
 * that records the state being left and deactivates the page. Purchase results come back through
 * onInAppSuccessCallback, which writes persistent unlock and coin values and then refreshes which
 * unlock buttons stay visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionHandler_Script : MonoBehaviour {

    /// <summary>
    /// Set on enable only when empty and cleared on disable, so it is null whenever no handler is
    /// enabled.
    /// </summary>
    public static LevelSelectionHandler_Script Instance;

    public GameObject Contentpanal;

    [Header("MenuItems")]
    [Space(2)]
    public GameObject LevelSelctionPage;
    public GameObject ShopePage;
    /// <summary>
    /// Must also carry UpgradeHandler_Script, which CheckForShopButtonVisibility calls on the
    /// upgrade page.
    /// </summary>
    public GameObject TruckSelectionPage;
    public GameObject FreeCashPage;

    [Header("Freecash")]
    [Space(2)]
    public GameObject _Facebookbtn;
    public GameObject _InstaGrambtn;
    public GameObject _Twitterbtn;
    public GameObject _Youtubebtn;

    [Header("LevelSelection")]
    public Sprite _locked;
    public Sprite Unlocked;
    /// <summary>
    /// These buttons are hidden when the matching unlocked value equals its reference value, and
    /// nothing here shows them again.
    /// </summary>
    public GameObject btn_UnlockAllLevels;
    public GameObject btn_UnlockAllUpgrades;

    public GameObject _ScrollView;


    /// <summary>
    /// PlayerPrefs keys for the social buttons. Only whether a key exists is checked, so the stored
    /// value 1 is never read back.
    /// </summary>
    private string fb = "Fblike";
    private string insta = "insta";
    private string youtube = "youtube";
    private string twitter = "twitter";

    void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // When coming back from gameplay, the upgrade page opens directly. The flag is then
        // cleared, so the next enable opens level selection.
        if (StaticVariable.mbFromGameplay)
        {
            CloseLevelSelection();
            ShowUpgradePage();
        }
        else
        {
            ShowLevelSelection();
        }
        StaticVariable.mbFromGameplay = false;
    }

    void OnDisable()
    {

        if (Instance != null)
        {
            Instance = null;
        }

    }


	public void OnButtonCLick(string btnName)
	{
		// The click sound plays before dispatch, even for names that match no branch.
		SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.Button);

        // Lowercasing lets "Shop" and "shop" both match the lowercase literals below.
        btnName = btnName.ToLower ();
		
		// mGameState changes only when an entry animation finishes, so a click during a page
		// transition may be handled by the previous page's branch.
		switch (StaticVariable.mGameState) 
		{
			
		case eGameState.LevelSelection:

				if (btnName == "moregames")
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames, null);
				}
				else if (btnName == "play") 
				{
				}
				else if (btnName == "shop") 
				{
					CloseLevelSelection ();
					ShowShopPage ();
				} 
				else if (btnName == "watch") 
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds, null);
				}
				else if (btnName == "back") 
				{
                    // The target scene is passed only through this static field, because
                    // OnNextLoadScene always loads "LoadingScene".
                    StaticVariable.SceneToLoad = "Menu_Scene";
					OnNextLoadScene ();
				}
                else if (btnName == "unlockalllevels")
                {
                    // Paid actions pass onInAppSuccessCallback, so the unlock happens only when
                    // that callback runs. Free actions such as watch and moregames pass null.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels,onInAppSuccessCallback);
                }
                else if (btnName == "levels")
                {
                    // The name "levels" moves forward to the upgrade page, not back to a level
                    // list.
                    CloseLevelSelection();
                    ShowUpgradePage();
                }
			
		    break;

		case eGameState.Upgrades:
				if (btnName == "moregames") 
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames, null);
				}
				else if (btnName == "play") 
				{
					// Copies the truck shown on the upgrade page into the PlayerPrefs-backed
					// selection before gameplay loads.
					StaticVariable.iSelectedTruck = UpgradeHandler_Script.Instace.miCurrentTruckNo;
					StaticVariable.SceneToLoad = "Gameplay";
					OnNextLoadScene ();
				}
				else if (btnName == "shop") 
				{
					CloseUpgradepage ();
					ShowShopPage ();
				}
				else if (btnName == "watch") 
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds, null);
				}
				else if (btnName == "back") 
				{
					// On the upgrade page, back returns to level selection. On level selection,
					// back leaves for the menu scene.
					CloseUpgradepage ();
					ShowLevelSelection ();
				}
				else if (btnName == "unlockalltrucks") 
				{
					// The button name "unlockalltrucks" maps to the UnlockAllUpgrades purchase.
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.UnlockAllUpgrades, onInAppSuccessCallback);
				}
				else if (btnName == "freecash")
				{
					CloseUpgradepage ();
					ShowFreeCashPage ();
				}
		    break;

		case eGameState.Shop:
				// The shop has no fixed back target. CloseShopPage chooses the page to return to
				// from mPreviuosState.
				if (btnName == "back") 
				{
					closeShopPage ();
				} 
				else if (btnName == "pack1") 
				{					
					// Buttons pack1 to pack5 map to CoinPack1 to CoinPack5. The coin amounts are
					// added in onInAppSuccessCallback, not here.
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack1, onInAppSuccessCallback);
				}
				else if (btnName == "pack2") 
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack2, onInAppSuccessCallback);
				}
				else if (btnName == "pack3") 
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack3, onInAppSuccessCallback);
				}
				else if (btnName == "pack4") 
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack4, onInAppSuccessCallback);
				} 
				else if (btnName == "pack5") 
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack5, onInAppSuccessCallback);
				} 
				else if (btnName == "moregames") 
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames, null);
				} 
				else if (btnName == "watch") 
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds, null);
				} 
		    break;

        case eGameState.FreeCash:

                if (btnName == "back")
                {
                    CloseFreeCashPage();
                    ShowUpgradePage();
                }
                else if (btnName == "watch")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                }
                else if (btnName == "youtube")
                {
                    // Each social button sends its external call, writes its key at once without
                    // waiting for any result, and then hides itself through
                    // SocialButtonVisibility.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Youtube, null);
                    PlayerPrefs.SetInt(youtube, 1);
                    SocialButtonVisibility();
                }
                else if (btnName == "facebook")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_FB, null);
                    PlayerPrefs.SetInt(fb, 1);
                    SocialButtonVisibility();
                }
                else if (btnName == "twitter")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_twitter, null);
                    PlayerPrefs.SetInt(twitter, 1);
                    SocialButtonVisibility();
                }
                else if (btnName == "insta")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Insta, null);
                    PlayerPrefs.SetInt(insta, 1);
                    SocialButtonVisibility();
                }
                else if (btnName == "close")
                {
                    // "close" behaves the same as "back" here, returning to the upgrade page.
                    CloseFreeCashPage();
                    ShowUpgradePage();
                }
                else if (btnName == "moregames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }

            break;
		}




	}

	/// <summary>
	/// Applies a completed purchase. Unlocks copy the reference value into the saved one, for
	/// example iUnlockedLevel becomes 15. Coin packs add to the saved total, for example the
	/// default 50 plus Packcoin_1 gives 5050. Other states change nothing but still refresh the
	/// buttons.
	/// </summary>
	public void onInAppSuccessCallback( eBUTTON_CALL_STATE mState)
	{
		switch (mState) 
		{
        case eBUTTON_CALL_STATE.UnlockAllLevels:
                    StaticVariable.iUnlockedLevel= StaticVariable.iReferUnlockedLevel;
            break;
        case eBUTTON_CALL_STATE.UnlockAllUpgrades:
                    StaticVariable.strTruckUnlocked = StaticVariable.str_RefUnlockedTruck;
            break;
        // Discount falls through to the same combined unlock as UnlockAllLevelsAndUpgrades.
        case eBUTTON_CALL_STATE.Discount:
        case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
                    StaticVariable.iUnlockedLevel = StaticVariable.iReferUnlockedLevel;
                    StaticVariable.strTruckUnlocked = StaticVariable.str_RefUnlockedTruck;
            break;
        case eBUTTON_CALL_STATE.CoinPack1:
                       StaticVariable.iTotalCoins += StaticVariable.Packcoin_1;
            break;
        case eBUTTON_CALL_STATE.CoinPack2:
                        StaticVariable.iTotalCoins += StaticVariable.Packcoin_2;
            break;
        case eBUTTON_CALL_STATE.CoinPack3:
                 
                        StaticVariable.iTotalCoins += StaticVariable.Packcoin_3;
            break;
        case eBUTTON_CALL_STATE.CoinPack4:
                      
                          StaticVariable.iTotalCoins += StaticVariable.Packcoin_4;
            break;
        case eBUTTON_CALL_STATE.CoinPack5:
      
                       StaticVariable.iTotalCoins += StaticVariable.Packcoin_5;
            break;

		}
        CheckForShopButtonVisibility();

	}

	/// <summary>
	/// Uses exact equality. Level 15 hides the unlock-levels button, and "11111" hides the
	/// unlock-upgrades button. A partial value such as "11000" keeps the button shown. Buttons are
	/// only ever hidden here.
	/// </summary>
	private void CheckForShopButtonVisibility()
	{
        bool Levelcond = false;
        bool Upgradecond = false;
        if (StaticVariable.iUnlockedLevel == StaticVariable.iReferUnlockedLevel)
        {Levelcond = true;}
        if (StaticVariable.strTruckUnlocked == StaticVariable.str_RefUnlockedTruck)
        {Upgradecond = true;}
        
        if (Levelcond)
        {
            btn_UnlockAllLevels.SetActive(false);
        }
        if (Upgradecond)
        {
            btn_UnlockAllUpgrades.SetActive(false);
        }

        // When ShowUpgradePage calls this, the entry animation has not yet set the state, so this
        // refresh runs only if the state is already Upgrades.
        if (StaticVariable.mGameState == eGameState.Upgrades)
        {
            TruckSelectionPage.GetComponent<UpgradeHandler_Script>().SetSelectedTruckValues();
        }
	}

    private void ShowLevelSelection()
    {
        LevelSelctionPage.SetActive(true);
        // Needs ScrollContentHandler._instance to exist. It scrolls the list to the highest
        // unlocked level before the entry animation starts.
        ScrollContentHandler._instance.Set_ScrollOnPosition();
        CheckForShopButtonVisibility();
        StartCoroutine(LevelSelctionPage.GetComponent<MenuPageAnimation_Script>().OnEntryAnimation(eGameState.LevelSelection));
    }

    private void CloseLevelSelection()
    {
        // Does not change mGameState. The exit coroutine records the current state as previous
        // before deactivating the page.
        StartCoroutine(LevelSelctionPage.GetComponent<MenuPageAnimation_Script>().OnExitAnimation());
    }

    public void ShowShopPage()
    {
        ShopePage.SetActive(true);
        StartCoroutine(ShopePage.GetComponent<MenuPageAnimation_Script>().OnEntryAnimation(eGameState.Shop));
    }

    /// <summary>
    /// Public entry to the private CloseShopPage, which holds the return logic.
    /// </summary>
    public void closeShopPage()
    {
        CloseShopPage();
    }

    public void ShowUpgradePage()
    {
        TruckSelectionPage.SetActive(true);
        CheckForShopButtonVisibility();
        StartCoroutine(TruckSelectionPage.GetComponent<MenuPageAnimation_Script>().OnEntryAnimation(eGameState.Upgrades));
    }


    public void CloseUpgradepage()
    {
        StartCoroutine(TruckSelectionPage.GetComponent<MenuPageAnimation_Script>().OnExitAnimation());
    }

    private void ShowFreeCashPage()
    {
        FreeCashPage.SetActive(true);
        SocialButtonVisibility();
        StartCoroutine(FreeCashPage.GetComponent<MenuPageAnimation_Script>().OnEntryAnimation(eGameState.FreeCash));
    }

    private void CloseFreeCashPage()
    {
        StartCoroutine(FreeCashPage.GetComponent<MenuPageAnimation_Script>().OnExitAnimation());
    }

    private void SocialButtonVisibility()
    {
        if (PlayerPrefs.HasKey(fb))
        {
            _Facebookbtn.SetActive(false);
        }
        if (PlayerPrefs.HasKey(twitter))
        {
            _Twitterbtn.SetActive(false);
        }
        if (PlayerPrefs.HasKey(youtube))
        {
            _Youtubebtn.SetActive(false);
        }
        if (PlayerPrefs.HasKey(insta))
        {
            _InstaGrambtn.SetActive(false);
        }
    }


	private void OnNextLoadScene()
	{

		// Always loads the intermediate loading scene. The real destination is in
		// StaticVariable.SceneToLoad.
		SceneManager.LoadScene ("LoadingScene");
	}

	private void CloseShopPage()
	{

		// The exit coroutine pauses at its first yield before recording anything, so the check
		// below reads mPreviuosState as it stood before this call. For example, it reads Upgrades
		// if the upgrade page was the last page closed.
		StartCoroutine (ShopePage.GetComponent<MenuPageAnimation_Script> ().OnExitAnimation());

		// If the previous state is neither LevelSelection nor Upgrades, the shop closes and no
		// page is shown.
		if (StaticVariable.mPreviuosState == eGameState.LevelSelection) 
		{
			ShowLevelSelection ();
		} 
		else if (StaticVariable.mPreviuosState == eGameState.Upgrades)
		{
			ShowUpgradePage ();
		}

	}

	/// <summary>
	/// The unlocked level over the total is integer division: levels 1 to 14 give 0 and level 15
	/// gives 1, so x is 0 or 100.
	/// </summary>
	void OnenablechangeScroll()
	{
		float szscroll = StaticVariable.iUnlockedLevel / StaticVariable.miTotalLevels;

		if (_ScrollView) {
			(_ScrollView.GetComponent<ScrollRect> ()).content.anchoredPosition = new Vector2 (100f * szscroll, (_ScrollView.GetComponent<ScrollRect> ()).content.anchoredPosition.y); 
		}
	
	}
}

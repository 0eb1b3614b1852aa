/*
 * Holds global state shared across scenes: current and previous menu state, the
 * return-from-gameplay flag, and constants for coin packs, levels and trucks. Coins, unlocked
 * level, selected truck, truck unlock string and control mode are properties backed by
 * PlayerPrefs, so every read and write goes to saved storage. The plain static fields reset on
 * each launch.
 */
using UnityEngine;

public static class StaticVariable  {

	public static eGameState mGameState = eGameState.None;
	public static eGameState mPreviuosState = eGameState.None;

    public static bool mbFromGameplay=false;

    public static int  iTotalCoins
    {

        get
        {
            // A missing key reads as 50 coins.
            return  PlayerPrefs.GetInt (strCoinvalue, 50);
        }

        set
        {
            PlayerPrefs.SetInt (strCoinvalue, value);
        }
    }
    public static int iUnlockedLevel
    {

        get
        {
			// A missing key reads as level 1. Unlock-all writes iReferUnlockedLevel, which is 15,
			// the same as miTotalLevels.
			return  PlayerPrefs.GetInt (str_UnlockedLevels, 1);
        }

        set
        {
            PlayerPrefs.SetInt (str_UnlockedLevels, value);
        }
    }
    public static int iSelectedTruck
    {
        get
        {
            return PlayerPrefs.GetInt(str_SelectedTrucks, 1);
        }

        set
        {
            PlayerPrefs.SetInt(str_SelectedTrucks, value);
        }
    }
    public static string strTruckUnlocked
    {
        get
        {
            // A missing key reads as "10000". Unlock-all writes str_RefUnlockedTruck, "11111", and
            // equality with that value hides the unlock button.
            return PlayerPrefs.GetString(str_UnlockedTrucksdata, "10000");
        }

        set
        {
            PlayerPrefs.SetString(str_UnlockedTrucksdata, value);
        }
    }
    public static string strTruckControlSelecetd
    {
        get
        {
			return PlayerPrefs.GetString(StrControl, "Button");
        }

        set
        {
            PlayerPrefs.SetString(StrControl, value);
        }
    }

    /// <summary>
    /// PlayerPrefs key names. Changing one leaves data saved under the old key unread.
    /// </summary>
    private static string str_UnlockedLevels = "UnlockedLevel";
	private static string str_UnlockedTrucksdata = "UnlockedTrucks";
	private static string str_SelectedTrucks = "SelectedTruks";
	private static string strCoinvalue = "strCoinvalue";
    private static string StrControl= "TruckControl";
    public static string TutorialPref = "tutorial";

    public static int Packcoin_1 = 5000;
    public static int Packcoin_2 = 10000;
    public static int Packcoin_3 = 25000;
    public static int Packcoin_4 = 33000;
    public static int Packcoin_5 = 50000;
    public static int iSoundStatus = 1;
    public static float TimeForwatch = 20;
    public static string SceneToLoad = "Menu_Scene";

    public static int miTotalLevels = 15;
    public static int miCurrentLevel = 1;

    public static int miRewardCoin = 500;

    public static string str_RefUnlockedTruck = "11111";
    public static int iReferUnlockedLevel = 15;
    public static int[] _Truckcost = new int[]{0,20000,25000,30000,35000,40000};
    public static int[] _VideoCount = new int[]{0,0,3,7,9};

    /// <summary>
    /// Reads and writes through PlayerPrefs. Starting from the default 50, AddCoin(500) stores 550.
    /// </summary>
    public static void AddCoin( int Coin)
	{
		iTotalCoins += Coin;		
		Debug.Log ("Added "+Coin+" coins");

	}

}

// Stand-in for the native bridge to the app store, the ad network, Play Games and the social
// pages. Each call prints a line. The store answers unpaid: a purchase changes nothing unless a
// test's own call sets mbStoreAnswersPaid. Videos play to their end.
using System;
using UnityEngine;

public class ExternalInterfaceHandler
{
    public static readonly ExternalInterfaceHandler Instance = new ExternalInterfaceHandler();

    /// <summary>
    /// Only a test's own call sets this; no start, setting or example does.
    /// </summary>
    public bool mbStoreAnswersPaid;

    // The store's prices: 0 unlock levels, 1 unlock trucks, 2 unlock all, 3 to 7 coin packs 1 to 5.
    private readonly string[] mPrices = { "$1.99", "$1.99", "$2.99", "$0.99", "$1.99", "$3.99", "$4.99", "$6.99" };

    public void OnExternalCallFromGame(eBUTTON_CALL_STATE mState, Action<eBUTTON_CALL_STATE> callback = null)
    {
        Debug.Log("Bridge: " + mState);
        switch (mState)
        {
            case eBUTTON_CALL_STATE.UnlockAllLevels:
            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
            case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
            case eBUTTON_CALL_STATE.Discount:
            case eBUTTON_CALL_STATE.CoinPack1:
            case eBUTTON_CALL_STATE.CoinPack2:
            case eBUTTON_CALL_STATE.CoinPack3:
            case eBUTTON_CALL_STATE.CoinPack4:
            case eBUTTON_CALL_STATE.CoinPack5:
                Debug.Log(mbStoreAnswersPaid ? "Store: paid" : "Store: not paid");
                if (mbStoreAnswersPaid)
                    callback?.Invoke(mState);
                break;
            case eBUTTON_CALL_STATE.ResumeVideoAds:
            case eBUTTON_CALL_STATE.RewardVideoAds:
                Debug.Log("Video watched to its end");
                callback?.Invoke(mState);
                break;
            case eBUTTON_CALL_STATE.FreeCash_Youtube:
            case eBUTTON_CALL_STATE.FreeCash_FB:
            case eBUTTON_CALL_STATE.FreeCash_twitter:
            case eBUTTON_CALL_STATE.FreeCash_Insta:
                Debug.Log("Page opened");
                StaticVariable.AddCoin(StaticVariable.miRewardCoin);
                break;
            case eBUTTON_CALL_STATE.CoinVideoAds:
                StaticVariable.AddCoin(StaticVariable.miRewardCoin);
                break;
            case eBUTTON_CALL_STATE.Rate:
                AdsManager.Instance.IsRated = true;
                break;
            case eBUTTON_CALL_STATE.FBShare:
                AdsManager.Instance.IsShared = true;
                break;
        }
    }

    public string getStringForBuyButtons(int index)
    {
        return mPrices[index];
    }

    public void OnAdsRelatedCalls(eADS_STATE mState)
    {
        Debug.Log("Ad shown: " + mState);
    }

    public void OnPGSRelatedCalls(eBUTTON_CALL_STATE mState, int value)
    {
        Debug.Log("Play Games: " + mState + " " + value);
    }
}

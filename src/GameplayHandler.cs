using UnityEngine;

/// <summary>
/// Runs one level: the chosen truck and its goods, the count-down, the arrival at the end point
/// and the level's coins.
/// </summary>
public class GameplayHandler : MonoBehaviour
{
    public static GameplayHandler Instance;

    [Header("Gameplay")]
    public GameObject[] _Trucks;
    // One goods load per LevelData_Script.eGoodsType value, indexed by its int value; None carries nothing.
    public GameObject[] _Goods;

    public float miIngameTime;
    public int TotalLeveCoins;

    int miWinPersentage;
    GameObject mEndPoint;
    GameObject mLoadedGoods;
    int miLoadedCount;
    int miLostCount;

    #region Awake_OnEnable_Start
    /// <summary>
    /// iSelectedTruck is 1-based; truck 1 is _Trucks[0]. Its Playercontroller_Script becomes the
    /// Instance as it is enabled.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < _Trucks.Length; i++)
        {
            _Trucks[i].SetActive(false);
        }
        _Trucks[StaticVariable.iSelectedTruck - 1].SetActive(true);
    }

    void OnEnable()
    {
        if (Instance == null)
            Instance = this;
    }

    void OnDisable()
    {
        if (Instance != null)
            Instance = null;
    }

    void Start()
    {
        SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.GamePlay);
    }
    #endregion

    /// <summary>
    /// Puts the truck at the start point with only the level's goods load on it; its items (the
    /// load's children) count as loaded, none lost.
    /// </summary>
    public void LoadGameData(int GameplayTime, int WinPersentage, int GoodsCount, GameObject mStartPoint, GameObject mEndPoint)
    {
        miIngameTime = GameplayTime;
        miWinPersentage = WinPersentage;
        this.mEndPoint = mEndPoint;
        Playercontroller_Script.Instance.transform.position = mStartPoint.transform.position;
        for (int i = 0; i < _Goods.Length; i++)
        {
            _Goods[i].SetActive(i == GoodsCount);
        }
        mLoadedGoods = _Goods[GoodsCount];
        mLoadedGoods.transform.parent = Playercontroller_Script.Instance.transform;
        miLoadedCount = mLoadedGoods.transform.childCount;
        miLostCount = 0;
    }

    /// <summary>
    /// The clock runs only in play; at 0 it stays 0 and the resume offer (or the failed panel) comes.
    /// </summary>
    void Update()
    {
        if (StaticVariable.mGameState != eGameState.GamePlay)
            return;

        miIngameTime -= Time.deltaTime;
        if (miIngameTime <= 0)
        {
            miIngameTime = 0;
            InGameUIHandler_Script.Instance.StartCoroutine(InGameUIHandler_Script.Instance.LevelFailedWithResume());
        }
        InGameUIHandler_Script.Instance.DisplayTime();
    }

    /// <summary>
    /// At the end point the level is won when the share of items still on the truck reaches the
    /// level's goal; with no goods it is 100%.
    /// </summary>
    public void OnTruckArrived(GameObject mPoint)
    {
        if (mPoint != mEndPoint || StaticVariable.mGameState != eGameState.GamePlay)
            return;

        int miDelivered = 100;
        if (miLoadedCount > 0)
            miDelivered = (miLoadedCount - miLostCount) * 100 / miLoadedCount;

        if (miDelivered >= miWinPersentage)
            InGameUIHandler_Script.Instance.StartCoroutine(InGameUIHandler_Script.Instance.ShowLevelCompleted());
        else
            InGameUIHandler_Script.Instance.StartCoroutine(InGameUIHandler_Script.Instance.ShowLevelfailed());
    }

    public void OnGoodsLeftTruck(GameObject mItem)
    {
        if (mItem.transform.parent == mLoadedGoods.transform)
            miLostCount++;
    }

    /// <summary>
    /// The level's reward plus 10 coins for each second left, rounded up as DisplayTime shows it.
    /// </summary>
    public void LevelWinScoringFunction()
    {
        TotalLeveCoins = StaticVariable.miRewardCoin + 10 * Mathf.CeilToInt(miIngameTime);
        StaticVariable.AddCoin(TotalLeveCoins);
    }

    /// <summary>
    /// A failed level earns nothing.
    /// </summary>
    public void LeveFailedScoring()
    {
        TotalLeveCoins = 0;
    }
}

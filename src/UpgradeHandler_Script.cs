using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The truck page: browse the trucks, see the coins, a truck's price and whether it is unlocked,
/// and buy a locked one with coins.
/// </summary>
public class UpgradeHandler_Script : MonoBehaviour
{
    public static UpgradeHandler_Script Instace;

    [Header("Trucks")]
    public GameObject[] _Trucks;
    public Text txt_TotalCoins;
    public Text txt_TruckCost;
    public GameObject btn_Play;
    public GameObject btn_Buy;

    // 1-based, as iSelectedTruck.
    public int miCurrentTruckNo = 1;

    #region OnEnable_OnDisable
    void OnEnable()
    {
        if (Instace == null)
            Instace = this;
        miCurrentTruckNo = StaticVariable.iSelectedTruck;
        SetSelectedTruckValues();
    }

    void OnDisable()
    {
        if (Instace != null)
            Instace = null;
    }
    #endregion

    /// <summary>
    /// Truck n costs _Truckcost[n] and is unlocked when character n - 1 of strTruckUnlocked is '1';
    /// play shows only for an unlocked truck, buy only for a locked one.
    /// </summary>
    public void SetSelectedTruckValues()
    {
        for (int i = 0; i < _Trucks.Length; i++)
        {
            _Trucks[i].SetActive(i == miCurrentTruckNo - 1);
        }
        txt_TotalCoins.text = "" + StaticVariable.iTotalCoins;
        txt_TruckCost.text = "" + StaticVariable._Truckcost[miCurrentTruckNo];
        bool mbUnlocked = StaticVariable.strTruckUnlocked[miCurrentTruckNo - 1] == '1';
        btn_Play.SetActive(mbUnlocked);
        btn_Buy.SetActive(!mbUnlocked);
    }

    public void OnButtonClick(string btnName)
    {
        SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
        btnName = btnName.ToLower();

        switch (StaticVariable.mGameState)
        {
            case eGameState.Upgrades:
                if (btnName == "next")
                {
                    miCurrentTruckNo = miCurrentTruckNo % _Trucks.Length + 1;
                }
                else if (btnName == "previous")
                {
                    miCurrentTruckNo = (miCurrentTruckNo + _Trucks.Length - 2) % _Trucks.Length + 1;
                }
                else if (btnName == "buy")
                {
                    // With too few coins nothing changes.
                    int miCost = StaticVariable._Truckcost[miCurrentTruckNo];
                    if (StaticVariable.iTotalCoins >= miCost)
                    {
                        StaticVariable.iTotalCoins -= miCost;
                        char[] mUnlocked = StaticVariable.strTruckUnlocked.ToCharArray();
                        mUnlocked[miCurrentTruckNo - 1] = '1';
                        StaticVariable.strTruckUnlocked = new string(mUnlocked);
                    }
                }
                SetSelectedTruckValues();
                break;
        }
    }
}

/*
 * Fills the price and coin labels every time its object is enabled, so they refresh on each page
 * open. With isShop set, the five pack price labels get getStringForBuyButtons indices 3 to 7, and
 * the coin labels show Packcoin_1 to Packcoin_5. With isStore set, the three unlock price labels
 * get indices 0 to 2. Both flags may be set at once, and every label for a set flag must be
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreTextHandler : MonoBehaviour {
    public bool isStore;
    public bool isShop;

    [Header("Shop Text")]
    public Text txt_Shop1_cost;
    public Text txt_Shop2_cost;
    public Text txt_Shop3_cost;
    public Text txt_Shop4_cost;
    public Text txt_Shop5_cost;

    [Space(20)]
    public Text txt_Shop1_coin;
    public Text txt_Shop2_coin;
    public Text txt_Shop3_coin;
    public Text txt_Shop4_coin;
    public Text txt_Shop5_coin;


    [Header("Store Text")]
    public Text txt_UnlockLevels_Cost;
    public Text txt_UnlockUpgrades_Cost;
    public Text txt_UnlockAll_Cost;
    
    void OnEnable()
    {
        if (isShop)
        {
            txt_Shop1_cost.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(3);
            txt_Shop2_cost.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(4);
            txt_Shop3_cost.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(5);
            txt_Shop4_cost.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(6);
            txt_Shop5_cost.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(7);

            // Concatenating with "" turns the int into decimal text, for example 5000 becomes
            // "5000".
            txt_Shop1_coin.text = "" + StaticVariable.Packcoin_1;
            txt_Shop2_coin.text = "" + StaticVariable.Packcoin_2;
            txt_Shop3_coin.text = "" + StaticVariable.Packcoin_3;
            txt_Shop4_coin.text = "" + StaticVariable.Packcoin_4;
            txt_Shop5_coin.text = "" + StaticVariable.Packcoin_5;


        }

        if (isStore)
        {
            // Indices 0, 1 and 2 fill the unlock-levels, unlock-upgrades and unlock-all labels, in
            // that order.
            txt_UnlockLevels_Cost.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(0);
            txt_UnlockUpgrades_Cost.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(1);
            txt_UnlockAll_Cost.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);
        }
    }
}

/*
 * Holds one level's settings: goods type, play time, win percentage, and start and end points,
 * which LevelManager_Script reads.
 */
using UnityEngine;

public class LevelData_Script : MonoBehaviour {

	public enum eGoodsType
    {
        None=0,
        Wood,
        Box,
        Watermelon,
        Cyllinder,
        Petrol

    }
    public eGoodsType MyGoods;

    public int TotalGameplayTime;
    public int WinPersentage;

    public GameObject _StartPoint, _Endpoint;
}

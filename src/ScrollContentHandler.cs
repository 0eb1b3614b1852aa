/*
 * Scrolls the level list so that the highest unlocked level's button sits at the content's origin.
 * It subtracts that button's position from the content position, both in the scroll view's local
 * space.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollContentHandler : MonoBehaviour
{
    public static ScrollContentHandler _instance;

    public ScrollRect _scrRect;
    public RectTransform _contentRect;
    public GameObject[] mg_Levelobj;

    int unlockedLvls;

    void Awake()
    {

        _instance = this;
    }

    public void Set_ScrollOnPosition()
    {
        unlockedLvls = StaticVariable.iUnlockedLevel;
        // Forces the canvas layout first, so the positions read below are current.
        Canvas.ForceUpdateCanvases();

        // The level number is 1-based: level 1 uses mg_Levelobj[0].
        _contentRect.anchoredPosition = _scrRect.transform.InverseTransformPoint(_contentRect.position) - _scrRect.transform.InverseTransformPoint(mg_Levelobj[unlockedLvls - 1].transform.position);
    }

}

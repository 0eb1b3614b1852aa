/*
 * Sets up one button on the level select screen for level miLevelNo, counted from 1 like
 * StaticVariable.iUnlockedLevel. Levels up to the unlocked count get the unlocked sprite and show
 * their second child image. Others are locked and ignore clicks. The highest unlocked level is
 * drawn slightly larger, and a click stores the level as current before passing "levels" to
 * LevelSelectionHandler_Script.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton_Script : MonoBehaviour {

	
	public Text txt_levelNo;
    public int miLevelNo;
    bool mbIslocked;
    public Image LevelImage;
	// Use this for initialization
   void Start () 
	{
        HighLightButton();
		SetLevelData();
	}
    void SetLevelData()
    {
        txt_levelNo.text = "LEVEL " + miLevelNo;
        if (miLevelNo <= StaticVariable.iUnlockedLevel)
        {
            // Child index 1 must carry an Image; it is shown only on unlocked buttons.
            gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
            gameObject.GetComponent<Image>().sprite = LevelSelectionHandler_Script.Instance.Unlocked;
        }
        else
        {
            mbIslocked = true;
            gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
            gameObject.GetComponent<Image>().sprite = LevelSelectionHandler_Script.Instance._locked;
        }
    }

    public void OnClick()
    {
        if (mbIslocked)
            return;
        StaticVariable.miCurrentLevel = miLevelNo;
        if (LevelSelectionHandler_Script.Instance)
            LevelSelectionHandler_Script.Instance.OnButtonCLick("levels");
    }

    void HighLightButton()
    {
        if (miLevelNo == StaticVariable.iUnlockedLevel)
        {
            // Only the button whose number equals the unlocked count is enlarged, to 1.12 times
            // its normal size.
            gameObject.transform.localScale = Vector3.one * 1.12f;
        }
        else
        {
            gameObject.transform.localScale = Vector3.one;
        }
    }
}

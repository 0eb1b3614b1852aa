/*
 * Turns on only the level object for StaticVariable.miCurrentLevel and passes that level's
 * LevelData_Script settings to GameplayHandler. Levels are counted from 1, so level 3 uses
 * _Levels[2], and the current level must be between 1 and _Levels.Count. The settings are sent in
 * Awake and again in Start. The null check skips a send if GameplayHandler.Instance is not set
 * yet.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager_Script : MonoBehaviour 
{
	public static LevelManager_Script Instance;

	public List<GameObject> _Levels;

	public int LevelNo;

    #region Start_OnEnable_OnDisable
    void Awake()
    { 
        LevelNo = StaticVariable.miCurrentLevel;
        EnabilingLevels();
        LoadLevelsDetails();
	}

	void OnEnable () 
	{
		if(Instance == null)
			Instance = this;
	}

    void Start()
    {
         LoadLevelsDetails();
    }

	void OnDisable()
	{
		if(Instance != null)
			Instance = null;
	}

	#endregion
	void EnabilingLevels()
	{
		for (int i = 0; i < _Levels.Count; i++) 
		{
			_Levels[i].SetActive(false);				
		}
		// Every level is turned off first, so exactly one level stays active even if several were
		// left on in the scene.
		_Levels[LevelNo - 1].SetActive(true);
	}

	void LoadLevelsDetails()
	{
		int GameplayTime = _Levels[LevelNo - 1].GetComponent<LevelData_Script>().TotalGameplayTime;
		int WinPersentage = _Levels[LevelNo - 1].GetComponent<LevelData_Script>().WinPersentage;
		// The goods enum is sent as its number: None is 0, Wood 1, Box 2, Watermelon 3, Cyllinder
		// 4 and Petrol 5.
		int GoodsCount = (int)(_Levels[LevelNo - 1].GetComponent<LevelData_Script>().MyGoods);
		GameObject mStartPoint = _Levels[LevelNo - 1].GetComponent<LevelData_Script>()._StartPoint;
		GameObject mEndPoint = _Levels[LevelNo - 1].GetComponent<LevelData_Script>()._Endpoint;

		if(GameplayHandler.Instance)
			GameplayHandler.Instance.LoadGameData(GameplayTime, WinPersentage, GoodsCount, mStartPoint, mEndPoint);
	}
}

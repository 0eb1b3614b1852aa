// Stand-in for the ad network's manager: it names the levels where the rate and share prompts are
// made, with their messages, and keeps whether the player has rated and shared. It persists across
// scenes as SoundsHandler does.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    public List<int> rateLevels = new List<int>();
    public List<int> shareLevels = new List<int>();
    public string rateMessage;
    public string shareMessage;
    public bool IsRated;
    public bool IsShared;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
    }
}

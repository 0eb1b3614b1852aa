using UnityEngine;

/// <summary>
/// On each truck: freezes it on pause and at the level's end, and reports its triggers to
/// GameplayHandler. The driving is the car controller's.
/// </summary>
public class Playercontroller_Script : MonoBehaviour
{
    public static Playercontroller_Script Instance;

    #region OnEnable_OnDisable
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
    #endregion

    public void OnPause(bool mbPause)
    {
        GetComponent<Rigidbody>().isKinematic = mbPause;
    }

    public void OnRigidbodyOff()
    {
        GetComponent<Rigidbody>().isKinematic = true;
    }

    void OnTriggerEnter(Collider other)
    {
        GameplayHandler.Instance.OnTruckArrived(other.gameObject);
    }

    // An item of the loaded goods leaving the truck bed is lost.
    void OnTriggerExit(Collider other)
    {
        GameplayHandler.Instance.OnGoodsLeftTruck(other.gameObject);
    }
}

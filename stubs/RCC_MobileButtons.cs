// Stand-in for the car controller's on-screen controls (RCC_MobileButtons): it shows the steering
// wheel or the pedal buttons, as the saved control type says. The driving itself is not here.
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
    public GameObject _SteeringWheel;
    public GameObject _Buttons;

    void Start()
    {
        ChangeControllerForTruck();
    }

    /// <summary>
    /// "Button" shows the buttons; any other value the wheel, as InGameUIHandler_Script reads it.
    /// </summary>
    public void ChangeControllerForTruck()
    {
        bool mbButtons = StaticVariable.strTruckControlSelecetd == "Button";
        _Buttons.SetActive(mbButtons);
        _SteeringWheel.SetActive(!mbButtons);
    }
}

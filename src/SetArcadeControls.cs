/*
 * Binds a UI toggle to the "Arcade" PlayerPrefs setting, where 0 means arcade controls on and 1
 * means off, and broadcasts each change to the vehicle controller events.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetArcadeControls : MonoBehaviour
{
    public Toggle toggle;

    private void Start()
    {
        // GetInt returns 0 for a missing key, so arcade controls start on.
        int controlType = PlayerPrefs.GetInt("Arcade");

        if (toggle != null)
        {
            if (controlType == 0)
            {
                toggle.isOn = true;
            }
            else
            {
                toggle.isOn = false;
            }
        }
    }

    public void UseArcadeControls(bool useArcade)
    {
        if (useArcade == true)
        {
            PlayerPrefs.SetInt("Arcade", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Arcade", 1);
        }

        // Passes the stored value, 0 or 1, rather than the bool.
        VehicleControllerEvents.ToggleArcadeControls(PlayerPrefs.GetInt("Arcade"));
    }
}

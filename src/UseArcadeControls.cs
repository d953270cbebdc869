/*
 * Shows either the arcade control object or the advanced one, never both. A control type of 0
 * means arcade and any other value means advanced; it is read from the PlayerPrefs key "Arcade" in
 * Awake and from the OnToggleArcadeControls event after that.
 */
using UnityEngine;

public class UseArcadeControls : MonoBehaviour
{
    public GameObject AdvancedControls;
    public GameObject ArcadeControls;

    private bool useArcade;

    // Use this for initialization
    void Awake()
    {
        // A missing key reads as 0, so arcade controls are the default.
        if (PlayerPrefs.GetInt("Arcade") == 0)
        {
            useArcade = true;
        }
        else
        {
            useArcade = false;
        }
        SetControls();        
        VehicleControllerEvents.OnToggleArcadeControls += OnToggleArcadeControls;
    }

    void OnDestroy()
    {

        // Unsubscribing here stops the static event from calling into a destroyed object.
        VehicleControllerEvents.OnToggleArcadeControls -= OnToggleArcadeControls;
    }

    private void SetControls()
    {
                    
        if (useArcade)
        {
            ArcadeControls.SetActive(true);
            AdvancedControls.SetActive(false);
        }
        else
        {
            ArcadeControls.SetActive(false);
            AdvancedControls.SetActive(true);
        }
            
    }

    void OnToggleArcadeControls(int controlType)
    {
        if (controlType == 0)
        {
            useArcade = true;
        }
        else
        {
            useArcade = false;
        }
        SetControls();
    }
}

using UnityEngine;
using UnityEngine.Events;
using WelbeVel.UI;

/// <summary>
/// Simple wrapper class for handling the device back button.
/// </summary>
public class DeviceBackButton : MonoBehaviour
{
    /// <summary>
    /// UnityEvent that is fired when the device back button is pressed.
    /// </summary>
    public UnityEvent OnBackButtonPressed;

    private MenuManager _manager;

    [SerializeField]
    private string _enableAtID;

    /// <summary>
    /// Back is accepted until the first menu change says otherwise.
    /// </summary>
    private bool _isEnabled = true;

    [SerializeField]
    private float _delay = 0.2f;

    void OnEnable()
    {
        if (_manager == null)
        {
            _manager = GetComponent<MenuManager>();
        }

        if (_manager != null)
        {
            _manager.OnMenuChanged += OnMenuChanged;
        }
    }

    void OnDisable()
    {
        if (_manager != null)
        {
            _manager.OnMenuChanged -= OnMenuChanged;
        }
    }

    private void OnMenuChanged(MenuInfo menuInfo)
    {
        // Back is allowed only on the menu whose Id equals _enableAtID, and not once the last menu
        // has closed. Enabling waits _delay seconds; disabling takes effect at once.
        var enable = menuInfo != null && menuInfo.Id == _enableAtID;
        // Add some delay so the user clicking back won't flood our system with KeyEvents.
        if (enable)
        {
            // Invoke looks the method up by name, so renaming DelayedEnable stops it from being
            // called.
            Invoke("DelayedEnable", _delay);
        }

        // Disable directly.
        if (!enable)
        {
            CancelInvoke("DelayedEnable");
            _isEnabled = false;
        }
    }

    private void Update()
    {
        // Acting on key release means one press fires once.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Onback();
        }
    }

    private void Onback()
    {
        if (!_isEnabled)
        {
            return;
        }

        if (OnBackButtonPressed != null)
        {
            OnBackButtonPressed.Invoke();
        }
    }

    private void DelayedEnable()
    {
        _isEnabled = true;
    }
}

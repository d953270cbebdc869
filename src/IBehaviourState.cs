/// <summary>
/// A behaviour that can be switched on and off from outside, such as terrain editing.
/// </summary>
public interface IBehaviourState
{
    bool IsEnabled();
    void SetEnabledState(bool isEnabled);
    void ToggleEnabledState();
}

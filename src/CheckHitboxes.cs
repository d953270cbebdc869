using UnityEngine;

public class CheckHitboxes : MonoBehaviour
{

    public HitBox[] HitBoxes;
    public int Counter;
    void OnEnable()
    {
        foreach(HitBox hitBox in HitBoxes)
        {
            hitBox.OnHitboxStateChanged.AddListener(OnHitBoxStateChanged);
        }
    }

    private void OnDisable()
    {
        foreach (HitBox hitBox in HitBoxes)
        {
            hitBox.OnHitboxStateChanged.RemoveListener(OnHitBoxStateChanged);
        }
    }

    /// <summary>
    /// Counter tracks how many triggers are currently inside. Trigger+Enter adds 1 and None+Exit
    /// subtracts 1; any other pair is only logged. For example, two enters and one exit leave 1.
    /// </summary>
    private void OnHitBoxStateChanged(HitBoxState hitboxState, TriggerState triggerState)
    {
        if(hitboxState == HitBoxState.None && triggerState == TriggerState.Exit)
        {
            Counter -= 1;
        }

        if(hitboxState == HitBoxState.Trigger && triggerState == TriggerState.Enter)
        {
            Counter += 1;
        }

        Debug.Log("hitboxState : " + hitboxState + " - triggerState: " + triggerState);
    }
}

/*
 * Sets Application.targetFrameRate once, in Awake, to 30 or 60 as chosen by Target. It does this
 * only when IsEnabled is ticked; otherwise the frame rate setting is left as it is.
 */
using UnityEngine;

public class FrameRateHandler : MonoBehaviour
{
    public enum TargetFrameRate
    {
        Target_30,
        Target_60
    }

    [Header("Should this handler do something?")]
    public bool IsEnabled;

    [Header("Is only used when IsEnabled = true")]
    public TargetFrameRate Target;

    private void Awake()
    {
        if (this.IsEnabled)
        {
            switch (this.Target)
            {
                case TargetFrameRate.Target_30:
                    Application.targetFrameRate = 30;
                    break;
                case TargetFrameRate.Target_60:
                    Application.targetFrameRate = 60;
                    break;
                // Reached only by an enum value outside the two named ones, which then falls back
                // to 30.
                default:
                    Application.targetFrameRate = 30;
                    break;
            }
        }
    }
}

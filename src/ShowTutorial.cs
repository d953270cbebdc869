using UnityEngine;

/// <summary>
/// Whether the arrow tutorial is shown, reached through instance.
/// </summary>
public class ShowTutorial : MonoBehaviour
{
    public static ShowTutorial instance;

    public bool ShowArrowTutorial = true;

    void Awake()
    {
        instance = this;
    }
}

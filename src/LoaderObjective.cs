using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Events;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class LoaderObjective : MissionObjective
{

    #region MonoBehaviour

    protected virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z), "icon_excavator.png", true);
    }

    #endregion

    /// <summary>
    /// Public so Inspector events can complete the objective. It does nothing once the objective is
    /// already complete.
    /// </summary>
    public void Complete()
    {
        SetToComplete();
    }

    /// <summary>
    /// Used only when no description was set in the Inspector.
    /// </summary>
    protected override void SetDescription()
    {
        _objectiveDescription = "挖掘该区域";
    }
}

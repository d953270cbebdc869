/*
 * Objective completed from outside by calling Complete, shown in the editor by a bulldozer icon
 * drawn one unit above it.
 */
using UnityEngine;

public class BulldozerObjective : MissionObjective
{
    public BulldozerObjective()
    {

    }

    protected virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), "icon_bulldozer.png");
    }

    public void Complete()
    {
        SetToComplete();
    }

    protected override void SetDescription()
    {
        _objectiveDescription = "用推土机压平标记区域";
    }
}

/*
 * Counts time while active and, once elapsed time exceeds timeLimitSeconds, reports a failed bonus
 * and deactivates itself, which stops the count.
 */
using UnityEngine;

public class GlobalTimeLimit : GlobalObjective
{
    public float timeLimitSeconds;
    private float currentTime;

    private bool missionStarted;
    // Update is called once per frame
    private void Update()
    {
        if (_Active)
        {
            currentTime += Time.deltaTime;
            // Strictly greater: with a 60 second limit, failure fires on the first frame past 60
            // seconds.
            if (currentTime > timeLimitSeconds)
            {
                OnBonusFailed();
                SetToInactive();
            }
        }
    }

    #region MissionObj

    protected override void ObjectiveComplete()
    {
        _Active = false;
    }

    /// <summary>
    /// Restarts from zero on each activation; these overrides skip the base hooks.
    /// </summary>
    protected override void ObjectiveActive()
    {
        currentTime = 0;
        _Active = true;
    }

    protected override void ObjectiveInactive()
    {
        _Active = false;
    }


    protected override void SetDescription()
    {
    }

    #endregion MissionObj

}

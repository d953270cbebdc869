/*
 * Completes a forklift objective when every configured drop-off holds at least its required number
 * of pallets. Init assigns each drop-off's tag and each listed pallet's pallet and drop-off tags,
 * so pallets can recognise their own zone in trigger callbacks. Placement and connection handlers
 * recount every drop-off from the pallets' collisionDropoff flags and stacked lists and complete
 * when all pass; removal and disconnection handlers only recount. A completed timer state also
 * completes the objective.
 */
#region USINGS

using UnityEngine;

#endregion USINGS

/// <summary>
/// Provides objective actions for the fork lift
/// and pallete
/// </summary>
public class ForkliftPalleteObjective : MissionObjective
{

    public DropOffContainer[] PalleteDropoffPoints;

    #region MonoBehaviour

    /// <summary>
    /// Draws a fork icon one unit above each assigned pallet and each drop-off, skipping null
    /// entries.
    /// </summary>
    protected virtual void OnDrawGizmos()
    {
        if (PalleteDropoffPoints != null)
        {
            foreach (DropOffContainer dropOff in PalleteDropoffPoints)
            {
                if (dropOff.Pallets != null)
                {
                    foreach (ForkliftPallete pal in dropOff.Pallets)
                    {
                        if (pal != null)
                        {
                            Gizmos.DrawIcon(new Vector3(pal.transform.position.x, pal.transform.position.y + 1.0f, pal.transform.position.z), "icon_fork.png", true);
                        }
                    }
                }
                if (dropOff.DropOff != null)
                {
                    Gizmos.DrawIcon(new Vector3(dropOff.DropOff.transform.position.x, dropOff.DropOff.transform.position.y + 1.0f, dropOff.DropOff.transform.position.z), "icon_fork.png", true);
                }

            }
        }
    }

    #endregion

    /// <summary>
    /// One drop-off zone's tags, zone object, assigned pallets and required count; currentPalletes
    /// is overwritten by every recount.
    /// </summary>
    [System.Serializable]
    public class DropOffContainer
    {
        public PalleteTypes palleteTag;
        public PalleteDropoff dropoffTag;
        public GameObject DropOff;
        public ForkliftPallete[] Pallets;
        public int requiredPalletes;
        public int currentPalletes;
    }
    #region EVENT_HANDLERS

    public void OnPalletePlaced(int id)
    {
        // An empty PalleteDropoffPoints array leaves pass true and completes at once;
        // SetToComplete ignores repeat calls.
        bool pass = true;

        for (int i = 0; i < PalleteDropoffPoints.Length; i++)
        {
            PalleteDropoffPoints[i].currentPalletes = 0;
            for (int j = 0; j < PalleteDropoffPoints[i].Pallets.Length; j++)
            {
                if (PalleteDropoffPoints[i].Pallets[j].collisionDropoff)
                {
                    // A pallet on its drop-off counts itself plus every pallet stacked with it;
                    // with 3 required, one pallet on the zone with two stacked gives 1 + 2 = 3 and
                    // passes.
                    PalleteDropoffPoints[i].currentPalletes += 1 + PalleteDropoffPoints[i].Pallets[j].connectedPalletes.Count;
                }
            }
            if (PalleteDropoffPoints[i].currentPalletes < PalleteDropoffPoints[i].requiredPalletes)
            {
                pass = false;
            }
        }

        if (pass)
        {
            SetToComplete();
        }
    }

    public void OnPalleteRemoved(int id)
    {
        // Recounts only, so a completed objective stays complete after a pallet leaves.
        for (int i = 0; i < PalleteDropoffPoints.Length; i++)
        {
            PalleteDropoffPoints[i].currentPalletes = 0;
            for (int j = 0; j < PalleteDropoffPoints[i].Pallets.Length; j++)
            {
                if (PalleteDropoffPoints[i].Pallets[j].collisionDropoff)
                {
                    PalleteDropoffPoints[i].currentPalletes += 1 + PalleteDropoffPoints[i].Pallets[j].connectedPalletes.Count;
                }
            }
        }
    }

    public void OnPalleteConnected(int id)
    {

        OnPalletePlaced(id);
    }

    public void OnPalleteDisconnected(int id)
    {
        OnPalleteRemoved(id);
    }

    #endregion

    #region MonoObjective

    protected override void Init()
    {
        base.Init();
        // Sets both the pallets' palleteTag field and their tag, so the result holds whichever
        // Start runs first.
        SetTags();

    }
    void SetTags()
    {
        for (int i = 0; i < PalleteDropoffPoints.Length; i++)
        {
            // Every DropOff and pallet entry must be assigned; a null one throws here.
            PalleteDropoffPoints[i].DropOff.tag = PalleteDropoffPoints[i].dropoffTag.ToString();
            for (int j = 0; j < PalleteDropoffPoints[i].Pallets.Length; j++)
            {
                PalleteDropoffPoints[i].Pallets[j].palleteTag = PalleteDropoffPoints[i].palleteTag;
                PalleteDropoffPoints[i].Pallets[j].tag = PalleteDropoffPoints[i].palleteTag.ToString();
                PalleteDropoffPoints[i].Pallets[j].dropoffTag = PalleteDropoffPoints[i].dropoffTag;

            }
        }
    }
    protected override void ObjectiveActive()
    {
        base.ObjectiveActive();
    }

    protected override void ObjectiveInactive()
    {
        base.ObjectiveInactive();
    }

    protected override void ObjectiveComplete()
    {
        base.ObjectiveComplete();
    }

    #endregion MonoObjective

    #region EventListeners

    public void OnTimerStateChanged(TimerState timerState)
    {
        if (timerState == TimerState.Completed)
        {
            // Goes through SetObjectiveState rather than SetToComplete, so each Completed timer
            // state reruns the completion hooks even when already complete.
            SetObjectiveState(MissionObjectiveState.Complete);
        }
    }

    #endregion EventListeners


    protected override void SetDescription()
    {
        _objectiveDescription = "将运货板运送至标记的卸货点";
    }
}

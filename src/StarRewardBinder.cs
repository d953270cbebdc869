/*
 * Turns failures into lost star rewards. A BoolGate failure is matched against the gates listed
 * under Star1, Star2 and Star3, while numeric failures go through SetstarStatusToFalse; both paths
 * set a flag and then call Validate. Validate raises StarFailed and dims the matching
 * StarCounterEvents star for each flag set so far, and returns true only while no flag is set. The
 * shown code never clears a flag, so a star once failed stays failed.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// This script handles the event IF a mission has exactly 3 reward states, with 3 BoolGates
/// Should be attached to a GameObject with an Objective objective.
/// </summary>

public class StarRewardBinder : MonoBehaviour, IBinder
{
    [Serializable]
    public class OnStarFailedEvent : UnityEvent<int>
    {
    }

    [Space(15)]
    public OnStarFailedEvent StarFailed;

    [SerializeField]
    public BoolGateBase[] Star1, Star2, Star3;

    /// <summary>
    /// One flag per star, set by either failure path.
    /// </summary>
    private bool failedStar1, failedStar2, failedStar3;

    private StarCounterEvents starCounterEventHandler;

    private void Awake()
    {
        // Optional component; without it only the StarFailed event fires.
        starCounterEventHandler = GetComponent<StarCounterEvents>();
    }

    public void Apply()
    {
    }

    public bool Validate()
    {
        if (failedStar1)
        {
            OnStarFailed(1);
        }
        if (failedStar2)
        {
            OnStarFailed(2);
        }
        if (failedStar3)
        {
            OnStarFailed(3);
        }

        // True only when all three stars are still intact.
        return !failedStar1 && !failedStar2 && !failedStar3;
    }

    protected virtual void OnStarFailed(int failedStar)
    {
        if (StarFailed != null)
        {
            StarFailed.Invoke(failedStar);
        }
        if (starCounterEventHandler)
        {
            // DeactivateStar takes a 0-based index: star 2 becomes index 1.
            starCounterEventHandler.DeactivateStar(failedStar - 1);
        }
    }

    public void SetstarStatusToFalse(int index)
    {
        // Indices outside 1 to 3 set nothing, but Validate still runs.
        switch (index)
        {
            case 1:
                failedStar1 = true;
                break;
            case 2:
                failedStar2 = true;
                break;
            case 3:
                failedStar3 = true;
                break;
        }
        Validate();
    }


    /// <summary>
    /// Raised if a BoolGate fails
    /// </summary>
    /// <param name="failedBoolGate"></param>
    public void OnStarFailed(BoolGateBase failedBoolGate)
    {
        // A gate listed under several stars fails each of them; a gate listed nowhere sets no
        // flag.
        if (Star1 != null)
        {
            for (int i = 0; i < Star1.Length; i++)
            {
                if (Star1[i] == failedBoolGate)
                {
                    failedStar1 = true;
                }
            }
        }
        if (Star2 != null)
        {
            for (int i = 0; i < Star2.Length; i++)
            {
                if (Star2[i] == failedBoolGate)
                {
                    failedStar2 = true;
                }
            }

        }
        if (Star3 != null)
        {
            for (int i = 0; i < Star3.Length; i++)
            {
                if (Star3[i] == failedBoolGate)
                {
                    Debug.Log("TIME STAR FAILED");
                    failedStar3 = true;
                }
            }
        }
        Validate();
    }

    /// <summary>
    /// Numeric entry point, the same as SetstarStatusToFalse.
    /// </summary>
    public void StarFailedNonBoolGate(int failedStar)
    {
        SetstarStatusToFalse(failedStar);
    }
}

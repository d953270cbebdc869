/*
 * Turns a running timer into a star rating: each OnTick records the time and, once it passes
 * StarOneCondition, StarTwoCondition or StarThreeCondition, removes that star from the sibling
 * StarCounterEvents and the optional StarRewardBinder. The objective completes when a sibling
 * IBonusObjectiveHandler, such as BulldozerBonus, raises FinishHandler.
 */
using UnityEngine;


public class BonusObjective : MissionObjective
{
    public bool AlwaysRewardStarOne;
    public bool AlwaysRewardStarTwo;
    public bool AlwaysRewardStarThree;

    public float StarOneCondition;
    public float StarTwoCondition;
    public float StarThreeCondition;

    IResultGetter resultGetter;
    IBonusObjectiveHandler objectiveHandler;
    StarCounterEvents starCounterEventHandler;
    StarRewardBinder srb;
    float stamp;
    /// <summary>
    /// One latch per threshold. A latch is never cleared, so each star is removed at most once for
    /// the life of this component.
    /// </summary>
    bool[] checks = new bool[3];

    protected override void Init()
    {
        base.Init();
        starCounterEventHandler = GetComponent<StarCounterEvents>();
        resultGetter = GetComponent<IResultGetter>();
        objectiveHandler = GetComponent<IBonusObjectiveHandler>();
        srb = GetComponent<StarRewardBinder>();
		if(objectiveHandler != null)
        {
            objectiveHandler.FinishHandler += OnFinish;
        }
    }

    void OnFinish()
    {
        // Unsubscribes first, so a repeated FinishHandler raise cannot complete the objective a
        // second time.
        objectiveHandler.FinishHandler -= OnFinish;
        SetToComplete();
    }

    public void OnTick(float time)
    {
        stamp = time;
        ValidateTime(time);
    }

    void ValidateTime(float time)
    {
        // Each threshold is tested on its own. With conditions 30, 60 and 90, a tick at 65 removes
        // stars 0 and 1, a later tick at 70 changes nothing, and a tick at 95 removes star 2. The
        // counter takes indices 0 to 2, while the binder is given 1 to 3.
        if(time >= StarOneCondition && !checks[0])
        {
            checks[0] = true;
            result = false;
            starCounterEventHandler.DeactivateStar(0);
            if(srb != null)
            {
                srb.SetstarStatusToFalse(1);
            }
        }
        if (time >= StarTwoCondition && !checks[1])
        {
            checks[1] = true;
            result = false;
            starCounterEventHandler.DeactivateStar(1);
            if(srb != null)
            {
                srb.SetstarStatusToFalse(2);
            }
        }
        if (time >= StarThreeCondition && !checks[2])
        {
            checks[2] = true;
            starCounterEventHandler.DeactivateStar(2);
            if (srb != null)
            {
                srb.SetstarStatusToFalse(3);
            }
            result = false;
        }
    }

    public override bool Validate()
    {
        // Replays the last ticked time, so thresholds crossed since the last check are applied
        // before the base result is read.
        ValidateTime(stamp);
        return base.Validate ();
    }

    protected override void SetDescription ()
    {
        _objectiveDescription = "击中目标！";
    }
}

/*
 * Serializable AnimationState subclasses whose parameterless constructors fix both the name and
 * the value, so callers pass nothing.
 */
using System;
using WelbeVel.Events.Api;

/**
 * Forklift, Excavator Event Data to be sent / received
 */

[Serializable]
public class ForkLiftAtBeginEvent : AnimationState
{
    /// <summary>
    /// Shares the "ForkLift" name with ForkLiftAtEndEvent and differs only by 0.0 versus 1.0.
    /// </summary>
    public ForkLiftAtBeginEvent() : base("ForkLift", 0.0f)
    { }
}

[Serializable]
public class ForkLiftAtEndEvent : AnimationState
{
    public ForkLiftAtEndEvent() : base("ForkLift", 1.0f)
    { }
}

[Serializable]
public class BucketIsOpenEvent : AnimationState
{
    public BucketIsOpenEvent() : base("Excavator", 0.0f)
    { }
}

[Serializable]
public class BucketIsClosedEvent : AnimationState
{
    public BucketIsClosedEvent() : base("Excavator", 1.0f)
    { }
}

/// <summary>
/// Creating this event calls ResetToZero on the given fork lift straight away.
/// </summary>
public class ForkLiftControlResetEvent : ForkLiftControlEvent
{
    public ForkLiftControlResetEvent(ForkLiftAnimations forkLift) : base(forkLift)
    {
        forkLift.ResetToZero();
    }
}

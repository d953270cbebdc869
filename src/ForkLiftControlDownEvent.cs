/// <summary>
/// Creating this event calls GoDown on the given fork lift straight away.
/// </summary>
public class ForkLiftControlDownEvent : ForkLiftControlEvent
{
    public ForkLiftControlDownEvent(ForkLiftAnimations forkLift) : base(forkLift)
    {
        forkLift.GoDown();
    }
}

/// <summary>
/// Creating this event calls GoUp on the given fork lift straight away.
/// </summary>
public class ForkLiftControlUpEvent : ForkLiftControlEvent
{
    public ForkLiftControlUpEvent(ForkLiftAnimations forkLift) : base(forkLift)
    {
        forkLift.GoUp();
    }
}

/// <summary>
/// Publishes a StarFailedEvent carrying the failed star number.
/// </summary>
public class StarRewardBinderEvents : BinderEvents
{
    public void OnStarFailed(int failedStar)
    {
        RaiseEvent(new StarFailedEvent(failedStar));
    }
}

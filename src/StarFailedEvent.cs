/// <summary>
/// StarRewardEvents, when raised used to tell star[x] reward false.
/// </summary> 
 
using WelbeVel.Events.Api;  
 
public class StarFailedEvent : BaseEvent
{   
    /// <summary>
    /// Readonly, so it is set once in the constructor and listeners can only read it.
    /// </summary>
    public readonly int FailedStar;  
     
    public StarFailedEvent(int failedStar) 
    {   
        this.FailedStar = failedStar;
    }
}

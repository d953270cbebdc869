/*
 * TimerEvent subclass passing its TimeSpan unchanged to the base constructor.
 */
using System;
using WelbeVel.Events.Api;


public class StartedTimerEvent : TimerEvent {

    public StartedTimerEvent(TimeSpan timeSpan):base(timeSpan){}	
    
}

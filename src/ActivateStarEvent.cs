/*
 * Event carrying an index, passed unchanged to the StarEvent base constructor.
 */
using WelbeVel.Events.Api;


public class ActivateStarEvent : StarEvent {

    public ActivateStarEvent(int index):base(index){}
	
}

/*
 * Event carrying an index, passed unchanged to the StarEvent base constructor.
 */
using WelbeVel.Events.Api;


public class DeactivateStarEvent : StarEvent {

    public DeactivateStarEvent(int index):base(index){}
	
}

/*
 * Event payload carrying a star index, set once at construction.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class StarEvent : BaseEvent
{
    public int Index;

    public StarEvent(int index)
    {
        Index = index;
    }

}

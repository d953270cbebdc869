/*
 * Event payload holding an animation name and a float state; BEGIN and END give 0 and 1.
 */
using UnityEngine;
using WelbeVel.Events.Api;


public class AnimationState : BaseEvent
{
	public const float BEGIN = 0f;
	public const float END = 1f;
	public readonly string AnimationName = "";
	public readonly float State = 0;
	public AnimationState (string name, float state) {

		AnimationName = name;
		State = state;
	}
}

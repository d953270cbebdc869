/*
 * EventController subclass whose OnEnable override is empty and never calls base.
 */
using UnityEngine;
using WelbeVel.Events.Impl;


public class DisableUIInput : EventController
{
	protected override void OnEnable () {
	}
}

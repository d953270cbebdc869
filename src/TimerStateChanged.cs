/*
 * Serializable UnityEvent carrying a TimerState, so listeners can be assigned in the Unity
 * inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class TimerStateChanged : UnityEvent<TimerState>
{
}

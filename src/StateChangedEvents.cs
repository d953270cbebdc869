/*
 * Concrete serializable UnityEvent types that carry a show state, or a hit-box state together with
 * a trigger state.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class ShowStateChangedEvent : UnityEvent<ShowState>
{
}

[Serializable]
public class HitboxStateChangedEvent : UnityEvent<HitBoxState, TriggerState>
{
}

/*
 * Four serializable BaseEvent subclasses with no fields, so only the event type tells them apart.
 */
using System;
using WelbeVel.Events.Api;

// Cement Event Data
[Serializable]
public class CementStartEvent : BaseEvent {}

[Serializable]
public class CementEndEvent : BaseEvent {}

[Serializable]
public class DumpingStartEvent : BaseEvent {}

[Serializable]
public class DumpingEndEvent : BaseEvent {}

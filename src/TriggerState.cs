public enum TriggerState
{
    Enter,
    Stay,
    Exit,
    EnterExit
}

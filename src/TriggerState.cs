/// <summary>
/// Bit flags: EnterExit holds the Enter and Exit bits, which makes 5.
/// </summary>
[System.Flags]
public enum TriggerState
{
    Enter = 1,
    Stay = 2,
    Exit = 4,
    EnterExit = Enter | Exit
}

namespace WelbeVel.UI
{
    /// <summary>
    /// The kind of message window; MenuManager keeps one MessageMenu per kind.
    /// </summary>
    public enum MessageType
    {
        Default,
        Ok
    }
}

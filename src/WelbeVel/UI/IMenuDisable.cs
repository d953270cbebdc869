namespace WelbeVel.UI
{
    /// <summary>
    /// A component on a menu's rect that MenuManager calls when a child menu hides it.
    /// </summary>
    public interface IMenuDisable
    {
        void MenuDisable();
    }
}

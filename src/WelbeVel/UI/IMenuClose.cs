namespace WelbeVel.UI
{
    /// <summary>
    /// A component on a menu's rect that MenuManager calls when the menu closes.
    /// </summary>
    public interface IMenuClose
    {
        void MenuClose();
    }
}

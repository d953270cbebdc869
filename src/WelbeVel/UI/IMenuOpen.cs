namespace WelbeVel.UI
{
    /// <summary>
    /// A component on a menu's rect that MenuManager calls when the menu opens.
    /// </summary>
    public interface IMenuOpen
    {
        void MenuOpen();
    }
}

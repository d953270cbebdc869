using UnityEngine;

namespace WelbeVel.UI
{
    /// <summary>
    /// Marks a string field that holds the id of one of the MenuManager's menus.
    /// </summary>
    public class MenuNameAttribute : PropertyAttribute
    {
    }
}

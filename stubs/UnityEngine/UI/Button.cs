// Stand-in for UnityEngine.UI.Button: a clickable UI element. Only its type is used.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
    }
}

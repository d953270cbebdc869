// Stand-in for UnityEngine.UI.Toggle: an on/off UI element that keeps its state; nothing is drawn.
namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        public bool isOn { get; set; }
    }
}

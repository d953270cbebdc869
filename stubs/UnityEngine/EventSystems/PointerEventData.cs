// Stand-in for UnityEngine.EventSystems.PointerEventData: the pointer event that the event system
// hands to a handler. It carries nothing the game reads.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}

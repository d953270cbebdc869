// Stand-in for UnityEngine.EventSystems.PointerEventData: the pointer event that the event system
// hands to a handler, with the pointer's screen position.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}

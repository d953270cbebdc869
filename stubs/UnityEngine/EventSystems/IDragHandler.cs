// Stand-in for UnityEngine.EventSystems.IDragHandler: a component that hears drags.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

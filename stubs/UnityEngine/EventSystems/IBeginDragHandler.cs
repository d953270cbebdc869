// Stand-in for UnityEngine.EventSystems.IBeginDragHandler: a component that hears the start of a drag.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}

// Stand-in for UnityEngine.EventSystems.IEndDragHandler: a component that hears the end of a drag.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

// Stand-in for UnityEngine.EventSystems.IPointerDownHandler: a component that hears presses.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

// Stand-in for UnityEngine.EventSystems.IPointerUpHandler: a component that hears releases.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

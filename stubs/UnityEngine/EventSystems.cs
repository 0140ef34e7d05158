// Stand-in for Unity's pointer events (UnityEngine.EventSystems): the handlers that PointerButton
// implements, and the event that examples/Play hands them. Not Unity's code.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;
    }
}

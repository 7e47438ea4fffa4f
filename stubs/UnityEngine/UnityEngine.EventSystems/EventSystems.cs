// Stand-in for Unity's UnityEngine.EventSystems: the event system, the pointer event data and the pointer handler
// interfaces the scripts implement (the player sends them when it clicks an object).
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }
        /// <summary>Only the player's tap points: it is over a UI object when it taps one.</summary>
        public bool IsPointerOverGameObject(int pointerId) { return Host.Tapped != null && Host.Tapped.GetComponentInParent<UIBehaviour>() != null; }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    public struct RaycastResult { public GameObject gameObject { get; set; } }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

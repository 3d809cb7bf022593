// Stand-in for Unity's UnityEngine.EventSystems: the pointer handler interfaces and event data; no input module runs.
using UnityEngine;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		/// <summary>
		/// The EventSystem enabled last becomes current here, while Unity keeps the first one
		/// enabled; on disable Unity falls back to another enabled EventSystem instead of null.
		/// </summary>
		void OnEnable() { current = this; }
		void OnDisable() { if (current == this) current = null; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
	}
}

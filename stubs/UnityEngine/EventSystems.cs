// Stand-in for Unity's UnityEngine.EventSystems: the components are empty; pointer events are
// sent by the host.
namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
	}

	public class StandaloneInputModule : Behaviour
	{
	}

	public class TouchInputModule : Behaviour
	{
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

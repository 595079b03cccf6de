// Stand-in for the Unity engine: the UI event system, event data and handler interfaces. Not Unity's code.
using System;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    public interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>Data of a UI event.</summary>
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    /// <summary>Data of a pointer event.</summary>
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public InputButton button { get; set; }
    }

    /// <summary>Keeps the selected UI object; the enabled one is current.</summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        private void OnEnable() => current = this;

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        /// <summary>Selects an object (null clears); OnDeselect goes to the old one, then OnSelect to the new.</summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            GameObject old = currentSelectedGameObject;
            if (ReferenceEquals(old, selected))
            {
                return;
            }
            currentSelectedGameObject = selected;
            BaseEventData data = new BaseEventData(this);
            Send<IDeselectHandler>(old, h => h.OnDeselect(data));
            Send<ISelectHandler>(selected, h => h.OnSelect(data));
        }

        /// <summary>Calls each active and enabled T on go; exceptions are printed as the engine prints them.</summary>
        internal static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null)
            {
                return;
            }
            foreach (T handler in go.GetComponents<T>())
            {
                try
                {
                    if (handler is Behaviour b && b.isActiveAndEnabled)
                    {
                        call(handler);
                    }
                }
                catch (Exception e)
                {
                    EngineHost.LogException(e);
                }
            }
        }
    }
}

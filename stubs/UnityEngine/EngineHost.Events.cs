// Stand-in for the Unity engine: EngineHost's own host calls (not a Unity class) sending UI events to every active and enabled handler on an object. Not Unity's code.
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static void Click(GameObject go, PointerEventData.InputButton button)
        {
            PointerEventData data = new PointerEventData(EventSystem.current) { button = button };
            EventSystem.Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
        }

        public static void Submit(GameObject go)
        {
            BaseEventData data = new BaseEventData(EventSystem.current);
            EventSystem.Send<ISubmitHandler>(go, h => h.OnSubmit(data));
        }

        public static void PointerEnter(GameObject go)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            EventSystem.Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
        }

        public static void PointerExit(GameObject go)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            EventSystem.Send<IPointerExitHandler>(go, h => h.OnPointerExit(data));
        }

        static partial void ResetExtras()
        {
            EventSystem.current = null;
            SceneManager.Clear();
            Rewired.ReInput.Clear();
            AkSoundEngine.Clear();
        }
    }
}

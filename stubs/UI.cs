// Stand-in for Unity's UI, event system, scene manager and audio mixer (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.Events, UnityEngine.SceneManagement, UnityEngine.Audio).
// Controls hold their state and fire their events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) Host.Call(() => call()); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) Host.Call(() => call(arg0)); }
    }
}

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>An exception in an event handler is logged, and the frame goes on, as in Unity.</summary>
        internal static void Call(Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour { }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        /// <summary>
        /// Only the control's own flag counts here; Unity's IsInteractable also returns false under
        /// a CanvasGroup whose interactable is off.
        /// </summary>
        public bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        /// <summary>A click on a hidden or locked button does nothing.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    /// <summary>Turning one on in its group turns the others off; events fire only on a change.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        bool on;
        ToggleGroup toggleGroup;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                if (toggleGroup != null) toggleGroup.toggles.Remove(this);
                toggleGroup = value;
                if (value != null) value.toggles.Add(this);
            }
        }

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (value && toggleGroup != null)
                    foreach (Toggle other in toggleGroup.toggles.ToArray())
                        if (other != this) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A click on a toggle that is on turns it off even in a group, whereas Unity keeps a
            // group's last toggle on unless allowSwitchOff is set.
            if (isActiveAndEnabled && interactable) isOn = !isOn;
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public IEnumerable<Toggle> ActiveToggles() { return toggles.Where(t => t.isOn); }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// Any value is kept as set, whereas Unity's slider clamps it to minValue..maxValue.
        /// </summary>
        public float value { get; set; } = 1;
    }

    /// <summary>Drags and scrolls move the view's normalizedPosition.</summary>
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public Vector2 normalizedPosition { get; set; }
        public bool dragging { get; private set; }

        public void OnBeginDrag(PointerEventData eventData) { dragging = true; }
        /// <summary>
        /// The raw pointer delta is added to normalizedPosition, unclamped, whereas Unity's
        /// ScrollRect moves its content by the drag and derives normalizedPosition from where the
        /// content lands.
        /// </summary>
        public void OnDrag(PointerEventData eventData) { if (dragging) normalizedPosition = normalizedPosition + eventData.delta; }
        public void OnEndDrag(PointerEventData eventData) { dragging = false; }
        public void OnScroll(PointerEventData data) { normalizedPosition = normalizedPosition + data.scrollDelta; }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour { }

    public class StandaloneInputModule : MonoBehaviour
    {
        public bool forceModuleActive;
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 delta { get; set; }
        public Vector2 scrollDelta { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>Scenes load at the end of the frame: the host is told which scene is asked for (Host.SceneLoader).</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.RequestLoad(sceneName, mode); }

        /// <summary>Removes the scene's objects at once.</summary>
        public static bool UnloadScene(string sceneName)
        {
            Host.Unload(sceneName);
            return true;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the exposed parameters' values.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
    }
}

// Stand-in for the Unity engine: UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events and UnityEngine.SceneManagement.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {
	/// <summary>
	/// Imitates Unity's UI, event-system, event and scene types as bare fields and events: nothing
	/// is drawn, value setters fire onValueChanged only when the value changes, and scene loads and
	/// the active scene go through UnityHost.
	/// </summary>
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public abstract class UnityEventBase { }
	public class UnityEvent<T0> : UnityEventBase {
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
	}
}

namespace UnityEngine.EventSystems {
	public class UIBehaviour : MonoBehaviour { }
	public class AbstractEventData { }
	public class BaseEventData : AbstractEventData { }
	public class PointerEventData : BaseEventData { }
	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public class EventSystem : UIBehaviour {
		static EventSystem system;
		/// <summary>Whether the host has the pointer over a UI element.</summary>
		public static bool pointerOverUI;
		/// <summary>
		/// Creates an EventSystem on first access, whereas Unity's EventSystem.current gives null
		/// when the scene holds none.
		/// </summary>
		public static EventSystem current => system ?? (system = new GameObject("EventSystem").AddComponent<EventSystem>());
		public bool IsPointerOverGameObject() => pointerOverUI;
		void Awake() => DontDestroyOnLoad(gameObject);
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }
	public struct Scene { public int buildIndex { get; internal set; } }
	public static class SceneManager {
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static void LoadScene(int sceneBuildIndex) => UnityHost.RequestLoad(sceneBuildIndex);
		public static Scene GetActiveScene() => new Scene { buildIndex = UnityHost.activeScene };
		internal static void RaiseLoaded(int buildIndex) => sceneLoaded?.Invoke(new Scene { buildIndex = buildIndex }, LoadSceneMode.Single);
	}
}

namespace UnityEngine.UI {
	public class Graphic : UIBehaviour {
		public Color color = Color.white;
		public bool raycastTarget = true;
		public RectTransform rectTransform => (RectTransform)transform;
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic {
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
	}
	public class Image : MaskableGraphic {
		public Sprite sprite;
		public float fillAmount = 1f;
	}
	public struct ColorBlock { public Color normalColor, disabledColor; }
	public class Selectable : UIBehaviour {
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, disabledColor = Color.gray };
		public bool interactable = true;
	}
	public class Button : Selectable { }
	public class Toggle : Selectable {
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		public bool isOn { get { return on; } set { if (on != value) { on = value; onValueChanged.Invoke(value); } } }
	}
	public class Slider : Selectable {
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		float current;
		/// <summary>
		/// There is no clamping here, unlike Unity's Slider, which keeps its value within its min
		/// and max, and Dropdown, which keeps it within its options.
		/// </summary>
		public float value { get { return current; } set { if (current != value) { current = value; onValueChanged.Invoke(value); } } }
	}
	public class Dropdown : Selectable {
		public class DropdownEvent : UnityEvent<int> { }
		public DropdownEvent onValueChanged = new DropdownEvent();
		public readonly List<string> options = new List<string>();
		int current;
		public int value { get { return current; } set { if (current != value) { current = value; onValueChanged.Invoke(value); } } }
		public void AddOptions(List<string> newOptions) => options.AddRange(newOptions);
		public void ClearOptions() => options.Clear();
	}
	public class ScrollRect : UIBehaviour { public float verticalNormalizedPosition = 1f; }
	public class LayoutGroup : UIBehaviour { }
	public class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}

namespace UnityEngine {
	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter }
}

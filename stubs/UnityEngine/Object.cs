// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and the attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		internal bool keepOnLoad;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && !this;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object => UnityHost.Clone(original, null, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => UnityHost.Clone(original, position, rotation, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => UnityHost.Clone(original, null, null, parent);
		public static void Destroy(Object o) { if (o) UnityHost.toDestroy.Add(o); }
		/// <summary>
		/// Any object marks its root to be kept, where Unity only warns and keeps nothing when the
		/// object is not a root.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		// By instance id, as Unity lists them: the objects made at run time, newest first, then the scene's.
		public static T[] FindObjectsOfType<T>() where T : Object =>
			UnityHost.AllObjects().Where(g => g.activeInHierarchy).OrderBy(g => g.instanceId).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal int instanceId;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			// Every object starts with a RectTransform as its first component, where Unity gives a
			// plain Transform; transform relies on it being first.
			AddComponent<RectTransform>();
			UnityHost.Created(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy {
			get {
				for (Transform t = (Transform)components[0]; t != null; t = t.parent) if (!t.gameObject.active || t.gameObject.destroyed) return false;
				return true;
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) UnityHost.behaviours.Add(mb);
			UnityHost.Added(c);
			if (UnityHost.live && activeInHierarchy) UnityHost.Wake(c);
			return c;
		}

		public void SetActive(bool value) {
			if (active == value || destroyed) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) UnityHost.ActiveChanged(this, activeInHierarchy);
		}

		// An engine component that the object lacks is answered with a blank one, as a scene's object would carry it.
		public T GetComponent<T>() {
			T found = components.OfType<T>().FirstOrDefault();
			// Unity would give null here; the blank component is added to the object, so later
			// calls find the same one.
			if (found == null && UnityHost.IsEngineComponent(typeof(T))) found = (T)(object)AddComponent(typeof(T));
			return found;
		}
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() {
			foreach (GameObject g in transform.Descendants(true).Select(t => t.gameObject).Where(g => g.activeInHierarchy)) {
				T found = g.components.OfType<T>().FirstOrDefault();
				if (found != null) return found;
			}
			// With no match anywhere, an engine component is made on this object, unlike Unity,
			// which gives null.
			return UnityHost.IsEngineComponent(typeof(T)) ? GetComponent<T>() : default(T);
		}
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.components.OfType<T>().FirstOrDefault();
				if (found != null) return found;
			}
			return default(T);
		}

		public static GameObject Find(string name) {
			// Only the part after the last slash is matched, so "A/B" finds any active object
			// named B, where Unity follows the path from A.
			string last = name.Split('/').Last();
			return UnityHost.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == last);
		}
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => UnityHost.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject ? gameObject.name : base.name; } set { if (gameObject) gameObject.name = value; else base.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject && gameObject.activeInHierarchy && UnityHost.awoken.Contains(this)) UnityHost.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled => enabled && gameObject && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) => UnityHost.StartRoutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value) {
			var m = UnityHost.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			// A missing method throws here, where Unity logs an error and goes on.
			if (m == null) throw new MissingMethodException(GetType().Name, methodName);
			return UnityHost.StartRoutine(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
		}
		public void StopCoroutine(string methodName) => UnityHost.routines.RemoveAll(r => r.owner == this && r.methodName == methodName && r.Stop());
		public void StopCoroutine(IEnumerator routine) => UnityHost.routines.RemoveAll(r => r.owner == this && r.root == routine && r.Stop());
		public void StopCoroutine(Coroutine routine) => UnityHost.routines.RemoveAll(r => r == routine && r.Stop());
		public void StopAllCoroutines() => UnityHost.routines.RemoveAll(r => r.owner == this && r.Stop());
		public void Invoke(string methodName, float time) => UnityHost.invokes.Add((this, methodName, Time.time + time));
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// This reads and writes the same field as rotation, so a parent's rotation never adds to a
		/// child's, unlike Unity.
		/// </summary>
		public Vector3 localEulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public Transform root => parentTransform == null ? this : parentTransform.root;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : InverseTransformPoint(parentTransform, value); }
		}
		/// <summary>
		/// Rotation is ignored: the point is only scaled and moved, where Unity also turns it by
		/// the rotation.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);
		static Vector3 InverseTransformPoint(Transform t, Vector3 p) {
			Vector3 s = t.lossyScale, d = p - t.position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true) {
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			parentTransform?.children.RemoveAll(t => ReferenceEquals(t, this));
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) UnityHost.ActiveChanged(gameObject, !was);
		}
		public void SetAsFirstSibling() { if (parentTransform != null) { parentTransform.children.RemoveAll(t => ReferenceEquals(t, this)); parentTransform.children.Insert(0, this); } }
		public void SetAsLastSibling() { if (parentTransform != null) { parentTransform.children.RemoveAll(t => ReferenceEquals(t, this)); parentTransform.children.Add(this); } }
		public void Rotate(float x, float y, float z) { Vector3 e = localEulerAngles; localEulerAngles = new Vector3(e.x + x, e.y + y, e.z + z); }

		internal IEnumerable<Transform> Descendants(bool self) {
			if (self) yield return this;
			foreach (Transform c in children.ToList()) foreach (Transform d in c.Descendants(true)) yield return d;
		}
	}

	public class RectTransform : Transform {
		public enum Axis { Horizontal, Vertical }
		public Vector2 sizeDelta;
		public void SetSizeWithCurrentAnchors(Axis axis, float size) { if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size; }
	}

	public class ScriptableObject : Object { }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A running coroutine: a stack of enumerators, resumed by the frame loop.
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal float resumeAt;
		internal bool done;
		internal bool Stop() { done = true; return true; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute(int minLines, int maxLines) { } }
	public interface ISerializationCallbackReceiver { void OnBeforeSerialize(); void OnAfterDeserialize(); }
}

// Stand-in for the Unity engine: the frame loop, messages, coroutines, scenes and placeholders, and the entry through
// which a host program (examples/Play, the tests) registers scene builders, loads scenes, steps frames and gives input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Drives an imitation of Unity's player loop for a host program. Builders registered by build
	/// index create each scene. LoadScene and deferred SceneManager loads destroy the old scene
	/// first. Each Step runs one frame: Start, mouse messages, FixedUpdate, Update, due Invoke
	/// calls, coroutines, trigger checks, LateUpdate, end-of-frame coroutines, pending destroys,
	/// and then any requested scene load. PointAt, Click and PressKey set input that the next Step
	/// reads and then clears.
	/// </summary>
	public static class UnityHost {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<Component> awoken = new HashSet<Component>(ReferenceEqualityComparer.Instance);
		internal static readonly HashSet<Component> started = new HashSet<Component>(ReferenceEqualityComparer.Instance);
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static readonly List<GameObject> created = new List<GameObject>();
		static readonly Dictionary<GameObject, Component> placeholderOwners = new Dictionary<GameObject, Component>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool live = true, loading;
		static int sceneIds, runtimeIds;
		static readonly List<Component> bodies = new List<Component>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static int frameCount, activeScene = -1, pendingScene = -1;
		internal static Component pointed;
		static GameObject clickTarget;

		/// <summary>Exceptions that the game's messages and coroutines threw; Unity logs them and goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool quitRequested { get; internal set; }

		public static void RegisterScene(int buildIndex, Action builder) => builders[buildIndex] = builder;
		public static void LoadScene(int buildIndex) => DoLoad(buildIndex);

		/// <summary>Marks a built object as a prefab: out of the scene, never updated, copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject go) {
			foreach (Transform t in go.transform.Descendants(true)) { objects.RemoveAll(g => ReferenceEquals(g, t.gameObject)); t.gameObject.keepOnLoad = true; }
			return go;
		}

		/// <summary>Runs frames of deltaTime seconds until that much game time has passed (scaled by Time.timeScale).</summary>
		public static void Run(float seconds, float deltaTime = 0.1f) {
			for (float t = 0; t < seconds && !quitRequested; t += deltaTime) Step(deltaTime);
		}

		public static void PressKey(KeyCode key) { Input.down.Add(key); Input.held.Add(key); }
		/// <summary>Points the mouse at a world point: the ray from the camera hits the nearest collider under it.</summary>
		public static void PointAt(Vector3 worldPoint) { Input.mousePosition = worldPoint; SetPointed(Hit(worldPoint)); }
		/// <summary>Points the mouse at an object: at its collider if it has one, else at its position.</summary>
		public static void PointAt(GameObject target) {
			Collider own = target.GetComponents<Collider>().FirstOrDefault(c => c.enabled && target.layer != IgnoreRaycast);
			Collider2D own2D = target.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled);
			Input.mousePosition = own ? Center(own) : target.transform.position;
			SetPointed(own ?? (Component)own2D ?? Hit(Input.mousePosition));
		}
		static void SetPointed(Component c) {
			if (pointed == c) return;
			if (pointed) SendAll(pointed.gameObject, "OnMouseExit");
			pointed = c;
			if (c) SendAll(c.gameObject, "OnMouseEnter");
		}
		static Vector3 Center(Collider c) => c is BoxCollider box ? c.transform.TransformPoint(box.center) : c.transform.position;
		const int IgnoreRaycast = 2;
		// The enabled collider whose box holds the point (x, y), nearest to the camera, but for those on the Ignore Raycast layer.
		internal static Collider Hit(Vector3 point) => AllObjects().Where(g => g.activeInHierarchy && g.layer != IgnoreRaycast).SelectMany(g => g.components).OfType<Collider>()
			.Where(c => c.enabled && Holds(c, point)).OrderBy(c => Center(c).z).FirstOrDefault();
		/// <summary>
		/// Only the point's x and y are tested, against an axis-aligned box through the collider's
		/// center, so rotation and the collider's true shape are ignored, unlike Unity's raycast
		/// against the real shape.
		/// </summary>
		static bool Holds(Collider c, Vector3 p) {
			Vector3 center = Center(c), size = Size(c);
			return System.Math.Abs(p.x - center.x) <= size.x / 2 && System.Math.Abs(p.y - center.y) <= size.y / 2;
		}
		/// <summary>The player clicks: the mouse button goes down on the next frame, over the pointed object or point.</summary>
		public static void Click(int button = 0) { Input.mouseDown[button] = Input.mouseHeld[button] = true; clickTarget = button == 0 && pointed ? pointed.gameObject : null; }
		public static void ClickOn(GameObject target, int button = 0) { PointAt(target); Click(button); }

		/// <summary>The active component of the game's type of that name, as a button bound in the scene would reach it.</summary>
		public static Component FindComponent(string typeName) => FindComponents(typeName).FirstOrDefault();
		public static IEnumerable<Component> FindComponents(string typeName) =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => c.GetType().Name == typeName);
		/// <summary>The components of that type in the scene, on active and inactive objects.</summary>
		public static IEnumerable<T> AllComponents<T>() => AllObjects().SelectMany(g => g.components).OfType<T>();
		/// <summary>A UI button's click: calls the public method on the target, with the argument the button holds.</summary>
		public static void PressButton(Component target, string method, string argument = null) {
			MethodInfo m = FindMethod(target.GetType(), method, argument == null ? 0 : 1);
			if (m == null) throw new MissingMethodException(target.GetType().Name, method);
			object[] args = argument == null ? null : new[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
			try { m.Invoke(target, args); } catch (TargetInvocationException ex) { Report(ex.InnerException); }
		}

		public static void Step(float deltaTime) {
			frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<MonoBehaviour> running = Running();
			foreach (MonoBehaviour b in running.Where(b => !started.Contains(b))) if (b.isActiveAndEnabled) { started.Add(b); Send(b, "Start"); }
			if (clickTarget) { GameObject target = clickTarget; clickTarget = null; SendAll(target, "OnMouseDown"); }
			if (pointed) SendAll(pointed.gameObject, "OnMouseOver");
			// FixedUpdate runs once per frame here, whatever deltaTime is. Unity runs it on a
			// fixed timestep, zero or more times a frame, and sends trigger messages from its
			// physics step before Update, not after it as here.
			foreach (MonoBehaviour b in running) if (started.Contains(b) && b.isActiveAndEnabled) Send(b, "FixedUpdate");
			foreach (MonoBehaviour b in running) if (started.Contains(b) && b.isActiveAndEnabled) Send(b, "Update");
			foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList()) {
				invokes.Remove(inv);
				if (inv.owner && inv.owner.gameObject.activeInHierarchy) Send(inv.owner, inv.method);
			}
			ResumeRoutines(false);
			Triggers(running);
			foreach (MonoBehaviour b in running) if (started.Contains(b) && b.isActiveAndEnabled) Send(b, "LateUpdate");
			ResumeRoutines(true);
			// A pressed key leaves Input.held at the end of the frame it went down in, whereas in
			// Unity a key stays held until it is released.
			foreach (KeyCode k in Input.down) Input.held.Remove(k);
			Input.down.Clear();
			for (int i = 0; i < 3; i++) { if (Input.mouseDown[i]) Input.mouseUp[i] = true; else Input.mouseUp[i] = false; Input.mouseDown[i] = Input.mouseHeld[i] = false; }
			foreach (Object o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			if (pendingScene >= 0) { int i = pendingScene; pendingScene = -1; DoLoad(i); }
		}

		// OnTriggerEnter, when a collider of a body (a Rigidbody's object) comes to meet a collider of an object that listens
		// for it, one of the two a trigger: sent to both objects.
		static void Triggers(List<MonoBehaviour> running) {
			// Only OnTriggerEnter is sent; unlike Unity, there is no OnTriggerStay, OnTriggerExit
			// or OnCollision message.
			var meeting = new HashSet<(Collider, Collider)>();
			List<Collider> listening = running.Where(b => FindMethod(b.GetType(), "OnTriggerEnter", 1) != null).SelectMany(b => b.GetComponents<Collider>()).Distinct().ToList();
			foreach (Component body in bodies.Where(b => b && b.gameObject.activeInHierarchy).ToList())
				foreach (Collider mine in body.GetComponents<Collider>())
					foreach (Collider other in listening)
						if (mine.enabled && other.enabled && (mine.isTrigger || other.isTrigger) && other.gameObject != body.gameObject && Meet(mine, other)) meeting.Add((mine, other));
			foreach (var pair in meeting.Where(p => !touching.Contains(p)).ToList()) { TriggerEnter(pair.Item1, pair.Item2); TriggerEnter(pair.Item2, pair.Item1); }
			touching = meeting;
		}
		static void TriggerEnter(Collider to, Collider other) {
			foreach (MonoBehaviour b in to.GetComponents<MonoBehaviour>()) {
				MethodInfo m = FindMethod(b.GetType(), "OnTriggerEnter", 1);
				if (m == null || !b.enabled) continue;
				try { m.Invoke(b, new object[] { other }); } catch (TargetInvocationException ex) { Report(ex.InnerException); }
			}
		}
		static bool Meet(Collider a, Collider b) {
			Vector3 d = Center(a) - Center(b), sa = Size(a), sb = Size(b);
			return System.Math.Abs(d.x) <= (sa.x + sb.x) / 2 && System.Math.Abs(d.y) <= (sa.y + sb.y) / 2 && System.Math.Abs(d.z) <= (sa.z + sb.z) / 2;
		}
		/// <summary>
		/// A collider that is not a BoxCollider counts as a unit box. Only its own localScale
		/// applies, not the parents' scale or any rotation, unlike Unity's real shapes.
		/// </summary>
		static Vector3 Size(Collider c) {
			Vector3 size = c is BoxCollider box ? box.size : Vector3.one, scale = c.transform.localScale;
			return new Vector3(System.Math.Abs(size.x * scale.x), System.Math.Abs(size.y * scale.y), System.Math.Abs(size.z * scale.z));
		}

		internal static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed).ToList();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<MonoBehaviour> Running() => behaviours.Where(b => b.enabled && awoken.Contains(b) && b.gameObject.activeInHierarchy).ToList();

		internal static bool IsEngineComponent(Type t) => typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly && !t.IsAbstract && !typeof(Transform).IsAssignableFrom(t);

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name, int parameters) {
			if (methods.TryGetValue((type, name, parameters), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
			return methods[(type, name, parameters)] = m;
		}
		internal static void Send(Component c, string message) {
			MethodInfo m = FindMethod(c.GetType(), message, 0);
			if (m == null || c.destroyed) return;
			try {
				object result = m.Invoke(c, null);
				if (result is IEnumerator e && c is MonoBehaviour mb) StartRoutine(mb, e, null);
			} catch (TargetInvocationException ex) { Report(ex.InnerException); }
		}
		static void SendAll(GameObject go, string message) { foreach (Component c in go.components.ToList()) if (!(c is Behaviour b) || b.enabled) Send(c, message); }
		static void Report(Exception ex) { errors.Add(ex); Debug.Log($"Exception: {ex.GetType().Name}: {ex.Message}\n{ex.StackTrace}"); }

		internal static void Wake(Component c) {
			if (awoken.Add(c)) Send(c, "Awake");
			if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
		}
		internal static void ActiveChanged(GameObject go, bool nowActive) {
			if (!live) return;
			foreach (GameObject g in go.transform.Descendants(true).Select(t => t.gameObject).Where(g => g == go || g.activeSelf).ToList())
				foreach (Component c in g.components.ToList()) {
					if (nowActive) Wake(c);
					else {
						if (c is Behaviour b && b.enabled && awoken.Contains(c)) Send(c, "OnDisable");
						if (c is MonoBehaviour mb) routines.RemoveAll(r => r.owner == mb && r.Stop());
					}
				}
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name) {
			if (routine == null || !owner.gameObject.activeInHierarchy) return null;
			Coroutine co = new Coroutine { owner = owner, root = routine, methodName = name };
			co.stack.Push(routine);
			routines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co) {
			co.waitingOn = null;
			co.resumeAt = -1;
			try {
				while (co.stack.Count > 0 && !co.done) {
					IEnumerator top = co.stack.Peek();
					if (!top.MoveNext()) { co.stack.Pop(); continue; }
					object y = top.Current;
					if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
					if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
					co.waitingOn = y is WaitForEndOfFrame || y is Coroutine ? y : frameCount;
					return;
				}
			} catch (Exception ex) { Report(ex); }
			co.done = true;
			routines.Remove(co);
		}
		static void ResumeRoutines(bool endOfFrame) {
			foreach (Coroutine co in routines.ToList()) {
				if (co.done || !co.owner || !routines.Contains(co)) continue;
				bool ready = endOfFrame ? co.waitingOn is WaitForEndOfFrame
					: co.waitingOn is Coroutine other ? other.done
					: co.waitingOn is int frame && frame < frameCount && Time.time >= co.resumeAt;
				if (ready) Advance(co);
			}
		}

		// ---- destroying and cloning ----
		static void DestroyNow(Object o) {
			if (!o) return;
			if (o is GameObject go) {
				foreach (Transform t in go.transform.Descendants(true).Reverse().ToList()) {
					foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c, t.gameObject.activeInHierarchy);
					t.gameObject.destroyed = true;
					objects.RemoveAll(g => ReferenceEquals(g, t.gameObject));
				}
				go.transform.SetParent(null, true);
			} else if (o is Component c && !(o is Transform)) { // Unity refuses to destroy a Transform
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c)); // destroyed objects all equal null
			}
		}
		static void DestroyComponent(Component c, bool active) {
			if (active && c is Behaviour b && b.enabled && awoken.Contains(c)) Send(c, "OnDisable");
			if (awoken.Contains(c)) Send(c, "OnDestroy");
			if (c is MonoBehaviour mb) { routines.RemoveAll(r => r.owner == mb && r.Stop()); invokes.RemoveAll(i => i.owner == mb); }
			c.destroyed = true;
			awoken.Remove(c); started.Remove(c);
			if (c is MonoBehaviour) behaviours.RemoveAll(b => ReferenceEquals(b, c));
		}

		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object {
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// An object that is neither a GameObject nor a Component comes back as a fresh default
			// instance, while Unity's Instantiate copies its serialized fields.
			if (source == null) return (T)Activator.CreateInstance(original.GetType());
			var map = new Dictionary<object, object>();
			bool wasLive = live;
			live = false;
			GameObject copy = CopyTree(source, map);
			foreach (var pair in map.ToList()) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map, 0);
			if (parent != null) copy.transform.SetParent(parent, false);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			live = wasLive;
			if (live) WakeTree(copy);
			return (T)map[original];
		}
		static GameObject CopyTree(GameObject source, Dictionary<object, object> map) {
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active, layer = source.layer };
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}
		static readonly HashSet<string> objectFields = new HashSet<string> { "destroyed", "keepOnLoad", "parentTransform", "children", "objectName", "<gameObject>k__BackingField" };
		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth) {
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (objectFields.Contains(f.Name) || !engine && !IsSerialized(f)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
				}
			}
		}
		static object CopyValue(object v, Dictionary<object, object> map, int depth) {
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Object || depth > 6 || v is Delegate) return v;
			if (v is Array a) {
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if (v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().GetConstructor(Type.EmptyTypes) != null) {
				object copy = Activator.CreateInstance(v.GetType());
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}
		static bool IsSerialized(FieldInfo f) => !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
		static void WakeTree(GameObject root) {
			foreach (GameObject g in root.transform.Descendants(true).Select(t => t.gameObject).ToList())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Wake(c);
		}

		// ---- scenes and placeholders ----
		internal static void RequestLoad(int buildIndex) => pendingScene = buildIndex;
		static void DoLoad(int buildIndex) {
			if (!builders.TryGetValue(buildIndex, out Action builder)) throw new ArgumentException("No scene registered for build index " + buildIndex);
			foreach (GameObject root in objects.Where(g => g.transform.parent == null && !Kept(g)).ToList()) DestroyNow(root);
			routines.RemoveAll(r => !r.owner && r.Stop());
			activeScene = buildIndex;
			Time.timeSinceLevelLoad = 0;
			created.Clear();
			live = false;
			loading = true;
			builder();
			List<GameObject> built = created.ToList();
			foreach (GameObject g in built) foreach (Component c in g.components.ToList()) if (!UnityHost.IsEngine(c.GetType())) FillPlaceholders(c, c, 0);
			live = true;
			loading = false;
			foreach (GameObject g in built.Concat(created).Distinct().Where(g => objects.Contains(g) && g.transform.parent == null).ToList()) WakeTree(g);
			SceneManagement.SceneManager.RaiseLoaded(buildIndex);
		}
		static bool Kept(GameObject g) => g.keepOnLoad || placeholderOwners.TryGetValue(g, out Component owner) && owner && owner.transform.root.gameObject.keepOnLoad;
		// Instance ids: the scene's objects count up, those made at run time count down.
		internal static void Created(GameObject g) { objects.Add(g); created.Add(g); g.instanceId = loading ? ++sceneIds : --runtimeIds; }
		internal static void Added(Component c) { if (c is Rigidbody) bodies.Add(c); }
		static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly;

		// What a scene made in the editor would hold in a serialized reference that the builder left unassigned.
		static void FillPlaceholders(object target, Component owner, int depth) {
			for (Type t = target.GetType(); t != null && t != typeof(object) && !IsEngine(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!IsSerialized(f)) continue;
					object v = f.GetValue(target);
					if (v is Object o ? !o : v == null) f.SetValue(target, Placeholder(f.FieldType, f.Name, owner, depth));
				}
		}
		// The scene's one component of that type, which the editor would have dragged in; none where there are several.
		static Component TheOnly(Type type) {
			List<Component> found = objects.Where(g => !g.destroyed).SelectMany(g => g.components).Where(type.IsInstanceOfType).Take(2).ToList();
			return found.Count == 1 ? found[0] : null;
		}
		static object Placeholder(Type type, string name, Component owner, int depth) {
			if (type == typeof(string)) return "";
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
			// Unity loads an unassigned object reference as null. Here a game component comes from
			// the same object or from the scene's only instance of that type, and GameObjects,
			// engine components and assets get blank objects below.
			if (typeof(Component).IsAssignableFrom(type) && !IsEngine(type))
				return owner.gameObject.components.FirstOrDefault(c => type.IsInstanceOfType(c)) ?? TheOnly(type);
			Component own = owner.gameObject.components.FirstOrDefault(c => type.IsInstanceOfType(c) && !(c is Transform));
			if (own != null && IsEngine(type)) return own;
			if (type == typeof(GameObject) || IsEngineComponent(type) || typeof(Transform).IsAssignableFrom(type)) {
				GameObject holder = new GameObject(name + "Parent"), blank = new GameObject(name);
				blank.transform.SetParent(holder.transform, false);
				placeholderOwners[holder] = owner;
				return type == typeof(GameObject) ? blank : typeof(Transform).IsAssignableFrom(type) ? blank.transform : (object)blank.AddComponent(type);
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract) {
				Object asset = (Object)Activator.CreateInstance(type);
				asset.name = name;
				return asset;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && depth < 3 && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(type)) {
				object plain = Activator.CreateInstance(type);
				FillPlaceholders(plain, owner, depth + 1);
				return plain;
			}
			return null;
		}
	}
}

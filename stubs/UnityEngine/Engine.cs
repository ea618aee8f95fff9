// Stand-in for Unity's engine: the player loop (life cycle, coroutines, destroys, scenes) and the host's handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
	// The build's scene list: Application.LoadLevel(n) calls Scenes[n]() to build scene n.
	public static List<Action> Scenes = new List<Action>();

	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
	static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
	static readonly List<Coroutine> coroutines = new List<Coroutine>();
	static readonly List<Object> pendingDestroy = new List<Object>();
	static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
	static bool woken;
	static double elapsed;

	public static IEnumerable<GameObject> Objects => objects.ToArray();
	public static IEnumerable<MonoBehaviour> Scripts(GameObject go) => go.components.OfType<MonoBehaviour>().ToArray();
	public static IEnumerable<Component> Components(GameObject go) => go.components.Where(c => !(c is Transform)).ToArray();
	public static void Press(KeyCode key) => keysPressed.Add(key);

	/// <summary>
	/// Unlike Unity's player loop, a frame here runs only Start, Update, Tick, coroutine steps,
	/// LateUpdate and the deferred destroys, in that order. It produces no FixedUpdate, physics
	/// step, or trigger and collision messages; the host sends those by hand.
	/// </summary>
	public static void Frame(float step) {
		Time.unscaledDeltaTime = step;
		Time.deltaTime = step * Time.timeScale;
		Time.frameCount++;
		elapsed += Time.deltaTime;
		keysDown.Clear();
		keysDown.UnionWith(keysPressed);
		keysPressed.Clear();
		MonoBehaviour[] scripts = behaviours.ToArray();
		GameObject[] scene = objects.ToArray();
		foreach (MonoBehaviour mb in scripts)
			if (mb.isOn && !mb.started)
				Start(mb);
		foreach (MonoBehaviour mb in scripts)
			if (mb.isOn) {
				if (!mb.started)
					Start(mb);
				Call(mb, "Update");
			}
		foreach (GameObject go in scene)
			if (go.inScene && !go.destroyed && go.activeInHierarchy)
				foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
					if (b.enabled && !b.destroyed)
						b.Tick();
		foreach (Coroutine c in coroutines.ToArray()) {
			if (c.done)
				continue;
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				c.done = true;
			else if (c.frame < Time.frameCount && elapsed + 1e-5 >= c.resumeAt)
				Step(c);
		}
		coroutines.RemoveAll(c => c.done);
		foreach (MonoBehaviour mb in scripts)
			if (mb.isOn && mb.started)
				Call(mb, "LateUpdate");
		Object[] doomed = pendingDestroy.ToArray();
		pendingDestroy.Clear();
		foreach (Object o in doomed)
			DestroyNow(o);
		keysDown.Clear();
	}

	// Takes go and its children out of the scene: their scripts never run and Find does not see them.
	public static void MakePrefab(GameObject go) {
		if (go.transform.parent is not null)
			go.transform.parent = null;
		foreach (GameObject g in Tree(go).ToList()) {
			g.inScene = false;
			objects.RemoveAll(o => ReferenceEquals(o, g));
			behaviours.RemoveAll(b => ReferenceEquals(b.gameObject, g));
		}
	}

	public static void Reset() {
		foreach (GameObject go in objects) {
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
		}
		objects.Clear();
		behaviours.Clear();
		coroutines.Clear();
		pendingDestroy.Clear();
		keysDown.Clear();
		keysPressed.Clear();
		Gizmos.Lines.Clear();
		Gizmos.color = Color.white;
		woken = false;
		elapsed = 0;
		Time.timeScale = 1f;
		Time.frameCount = 0;
		Time.deltaTime = Time.unscaledDeltaTime = 0f;
		Screen.sleepTimeout = -2;
		RenderSettings.skybox = null;
		RenderSettings.fogColor = default;
	}

	internal static void LoadLevel(int index) {
		foreach (GameObject go in objects.Where(g => g.transform.parent is null).ToArray())
			DestroyNow(go);
		objects.Clear();
		behaviours.Clear();
		coroutines.Clear();
		pendingDestroy.Clear();
		woken = false;
		Scenes[index]();
		woken = true;
		foreach (GameObject go in objects.ToArray())
			if (go.activeInHierarchy)
				Refresh(go, false);
	}

	internal static void Join(GameObject go) {
		go.inScene = true;
		objects.Add(go);
	}

	internal static IEnumerable<GameObject> Tree(GameObject go) {
		yield return go;
		foreach (Transform child in go.transform.children.ToArray())
			foreach (GameObject g in Tree(child.gameObject))
				yield return g;
	}

	// Brings each script's Awake / OnEnable / OnDisable up to date with its object's state.
	internal static void Refresh(GameObject go, bool deep) {
		foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			Refresh(mb);
		if (deep)
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject, true);
	}

	internal static void Refresh(MonoBehaviour mb) {
		if (!Live(mb)) {
			if (!mb.gameObject.activeInHierarchy)
				StopCoroutines(mb);
			SetOn(mb, false);
			return;
		}
		if (!mb.awoken) {
			mb.awoken = true;
			Call(mb, "Awake");
		}
		SetOn(mb, Live(mb) && mb.enabled);
	}

	static bool Live(MonoBehaviour mb) => woken && !mb.destroyed && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;

	static void SetOn(MonoBehaviour mb, bool on) {
		if (mb.isOn == on)
			return;
		mb.isOn = on;
		Call(mb, on ? "OnEnable" : "OnDisable");
	}

	static void Start(MonoBehaviour mb) {
		mb.started = true;
		Call(mb, "Start");
	}

	internal static MethodInfo FindMethod(Type type, string name, int parameters) {
		if (methods.TryGetValue((type, name, parameters), out MethodInfo m))
			return m;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			m = t.GetMethods(flags).FirstOrDefault(x => x.Name == name
				&& (parameters < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == parameters));
		return methods[(type, name, parameters)] = m;
	}

	static void Call(MonoBehaviour mb, string name) {
		MethodInfo m = FindMethod(mb.GetType(), name, 0);
		if (m != null)
			Call(mb, m, null);
	}

	// Like Unity, an exception in a script is reported and the frame goes on.
	internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args) {
		try {
			if (m.Invoke(mb, args) is IEnumerator routine)
				StartCoroutine(mb, routine);
		} catch (TargetInvocationException e) {
			Console.Error.WriteLine(e.InnerException);
		}
	}

	internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine) {
		var c = new Coroutine { owner = mb, routine = routine };
		if (!mb.gameObject.inScene || !mb.gameObject.activeInHierarchy) {
			Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
			c.done = true;
			return c;
		}
		coroutines.Add(c);
		Step(c);
		return c;
	}

	/// <summary>
	/// Any yielded value other than WaitForSeconds, even a nested IEnumerator or a Coroutine,
	/// resumes after one frame here, whereas Unity waits for a yielded coroutine to finish.
	/// </summary>
	static void Step(Coroutine c) {
		c.frame = Time.frameCount;
		bool more;
		try {
			more = c.routine.MoveNext();
		} catch (Exception e) {
			Console.Error.WriteLine(e);
			more = false;
		}
		if (more)
			c.resumeAt = elapsed + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
		else
			c.done = true;
	}

	static void StopCoroutines(MonoBehaviour mb) {
		foreach (Coroutine c in coroutines)
			if (ReferenceEquals(c.owner, mb))
				c.done = true;
	}

	internal static void Destroy(Object o) {
		if (!(o is null))
			pendingDestroy.Add(o);
	}

	/// <summary>
	/// Destroying a Transform does nothing in this stub, while Unity reports an error.
	/// </summary>
	static void DestroyNow(Object o) {
		if (o is null || o.destroyed)
			return;
		if (o is GameObject go) {
			List<GameObject> tree = Tree(go).ToList();
			foreach (MonoBehaviour mb in tree.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
				SetOn(mb, false);
			go.transform.parent?.children.RemoveAll(t => ReferenceEquals(t, go.transform));
			foreach (GameObject g in tree) {
				g.destroyed = true;
				foreach (Component c in g.components)
					Forget(c);
				objects.RemoveAll(x => ReferenceEquals(x, g));
			}
		} else if (o is Component c && !(c is Transform)) {
			if (c is MonoBehaviour mb)
				SetOn(mb, false);
			Forget(c);
			c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
		} else if (!(o is Transform))
			o.destroyed = true;
	}

	static void Forget(Component c) {
		c.destroyed = true;
		if (c is MonoBehaviour mb) {
			behaviours.RemoveAll(x => ReferenceEquals(x, mb));
			StopCoroutines(mb);
		}
	}

	/// <summary>
	/// Unlike Unity, which carries only serialized fields into a clone, this copies every instance
	/// field of each script, private ones included. A reference field whose class is not marked
	/// [Serializable] stays shared with the original.
	/// </summary>
	internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
		GameObject source = original as GameObject ?? (original as Component)?.gameObject;
		if (source is null) {
			Object copy = original.Copy();
			copy.name = original.name + "(Clone)";
			return copy;
		}
		var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		GameObject root = CopyTree(source, map);
		root.name = source.name + "(Clone)";
		root.transform.localPosition = position ?? source.transform.position;
		root.transform.localRotation = rotation ?? source.transform.rotation;
		foreach (object copy in map.Values)
			if (copy is Component c && !(c is Transform))
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, CopyValue(f.GetValue(c), map, 0));
		foreach (GameObject g in Tree(root)) {
			Join(g);
			behaviours.AddRange(g.components.OfType<MonoBehaviour>());
		}
		if (woken)
			Refresh(root, true);
		return original is GameObject ? root : (Object)map[original];
	}

	static GameObject CopyTree(GameObject source, Dictionary<object, object> map) {
		var go = new GameObject(source.name, false) { tag = source.tag, activeSelf = source.activeSelf };
		map[source] = go;
		map[source.transform] = go.transform;
		go.transform.localPosition = source.transform.localPosition;
		go.transform.localRotation = source.transform.localRotation;
		foreach (Component c in source.components.Skip(1)) {
			var copy = (Component)c.Copy();
			copy.gameObject = go;
			if (copy is MonoBehaviour mb)
				mb.awoken = mb.started = mb.isOn = false;
			go.components.Add(copy);
			map[c] = copy;
		}
		foreach (Transform child in source.transform.children) {
			Transform t = CopyTree(child.gameObject, map).transform;
			t.parentTransform = go.transform;
			go.transform.children.Add(t);
		}
		return go;
	}

	// A field's value in the copy: references into the original hierarchy point at the copy's
	// counterparts; arrays, lists, structs and [Serializable] classes are copied, not shared.
	static object CopyValue(object value, Dictionary<object, object> map, int depth) {
		if (value is null || value is string || depth > 8)
			return value;
		if (value is Object o)
			return map.TryGetValue(o, out object counterpart) ? counterpart : o;
		Type type = value.GetType();
		if (value is Array array && array.Rank == 1) {
			var copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++)
				copy.SetValue(CopyValue(copy.GetValue(i), map, depth + 1), i);
			return copy;
		}
		if (value is IList list && type.IsGenericType) {
			var copy = (IList)Activator.CreateInstance(type);
			foreach (object item in list)
				copy.Add(CopyValue(item, map, depth + 1));
			return copy;
		}
		if (type.IsPrimitive || type.IsEnum || !(type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false)))
			return value;
		object clone = type.IsValueType ? value : typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
		for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				f.SetValue(clone, CopyValue(f.GetValue(clone), map, depth + 1));
		return clone;
	}
}

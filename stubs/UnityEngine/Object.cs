// Stand-in for Unity's engine: Object and GameObject (names, tags, activity, components, Find).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object {
	string objectName = "";
	internal bool destroyed;

	public virtual string name { get => objectName; set => objectName = value; }

	public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

	public static bool operator ==(Object a, Object b) {
		bool aNull = !a, bNull = !b;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) => !(a == b);
	public override bool Equals(object other) => (other is null || other is Object) && this == (Object)other;
	public override int GetHashCode() => base.GetHashCode();
	public override string ToString() => name + " (" + GetType().FullName + ")";

	internal Object Copy() => (Object)MemberwiseClone();

	public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, null);

	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		=> (T)Engine.Instantiate(original, position, rotation);

	public static void Destroy(Object obj) => Engine.Destroy(obj);

	public static T FindObjectOfType<T>() where T : Object
		=> Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
}

public sealed class GameObject : Object {
	internal readonly List<Component> components = new List<Component>();
	internal bool inScene;
	readonly Transform rectTransform;

	public string tag = "Untagged";
	public bool activeSelf { get; internal set; } = true;

	public GameObject(string name) : this(name, true) { }

	internal GameObject(string name, bool join) {
		this.name = name;
		rectTransform = new RectTransform { gameObject = this };
		components.Add(rectTransform);
		if (join)
			Engine.Join(this);
	}

	public Transform transform => rectTransform;
	public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

	public void SetActive(bool value) {
		if (activeSelf == value)
			return;
		activeSelf = value;
		Engine.Refresh(this, true);
	}

	public T AddComponent<T>() where T : Component {
		var c = (T)System.Activator.CreateInstance(typeof(T));
		c.gameObject = this;
		components.Add(c);
		if (c is MonoBehaviour mb && inScene) {
			Engine.behaviours.Add(mb);
			Engine.Refresh(mb);
		}
		return c;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public T GetComponentInParent<T>() {
		for (var t = transform; t is not null; t = t.parent)
			if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found)
				return found;
		return default;
	}

	// An inactive object's children are inactive too, so this skips whole inactive branches.
	public T[] GetComponentsInChildren<T>()
		=> Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

	public void SendMessage(string methodName, object value = null) {
		if (!activeInHierarchy)
			return;
		foreach (var mb in components.OfType<MonoBehaviour>().ToArray()) {
			var m = Engine.FindMethod(mb.GetType(), methodName, -1);
			// A method name that no behaviour defines is passed over silently here, unlike Unity,
			// whose default for SendMessage logs an error that the message has no receiver.
			if (m != null)
				Engine.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public static GameObject Find(string name) {
		if (!name.Contains('/'))
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		var parts = name.TrimStart('/').Split('/', 2);
		foreach (var root in Engine.objects.Where(g => g.transform.parent is null && g.name == parts[0])) {
			var t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
			if (t is not null && t.gameObject.activeInHierarchy)
				return t.gameObject;
		}
		return null;
	}

	public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

	/// <summary>
	/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
	/// </summary>
	public static GameObject[] FindGameObjectsWithTag(string tag)
		=> Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
}

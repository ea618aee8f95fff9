// Stand-in for Unity's engine: Component, Behaviour, MonoBehaviour and coroutine handles.
using System.Collections;

namespace UnityEngine;

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }

	public bool CompareTag(string tag) => gameObject.tag == tag;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
}

public class Behaviour : Component {
	bool isEnabled = true;

	public bool enabled {
		get => isEnabled;
		set {
			if (isEnabled == value)
				return;
			isEnabled = value;
			if (this is MonoBehaviour mb)
				Engine.Refresh(mb);
		}
	}

	// Called once a frame, after Update, while enabled on an active scene object.
	internal virtual void Tick() { }
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started, isOn;

	/// <summary>
	/// Unlike Unity's MonoBehaviour, this stub has no StopCoroutine or StopAllCoroutines, and no
	/// overload that starts a coroutine by method name.
	/// </summary>
	public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
}

public sealed class Coroutine {
	internal MonoBehaviour owner;
	internal IEnumerator routine;
	internal int frame;
	internal double resumeAt;
	internal bool done;
}

public sealed class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

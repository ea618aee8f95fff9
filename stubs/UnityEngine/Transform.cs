// Stand-in for Unity's engine: Transform and RectTransform (hierarchy, position, rotation; no scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable {
	internal List<Transform> children = new List<Transform>();
	internal Transform parentTransform;

	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;

	public Transform parent {
		get => parentTransform;
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.children.RemoveAll(c => ReferenceEquals(c, this));
			parentTransform = value;
			parentTransform?.children.Add(this);
			position = p;
			rotation = r;
			Engine.Refresh(gameObject, true);
		}
	}

	public Vector3 position {
		get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
		set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
	}

	public Quaternion rotation {
		get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
		set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
	}

	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
	public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

	public void Translate(Vector3 translation) => position += rotation * translation;

	public void LookAt(Vector3 worldPosition, Vector3 up) {
		Vector3 forward = worldPosition - position;
		if (forward.sqrMagnitude > 1e-10f)
			rotation = Quaternion.LookRotation(forward, up);
	}

	public Transform Find(string name) {
		Transform t = this;
		foreach (string part in name.Split('/')) {
			t = t.children.Find(c => c.gameObject.name == part);
			if (t is null)
				return null;
		}
		return t;
	}

	public Transform FindChild(string name) => Find(name);

	public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
}

public class RectTransform : Transform {
	public Vector2 anchoredPosition {
		get => new Vector2(localPosition.x, localPosition.y);
		set => localPosition = new Vector3(value.x, value.y, localPosition.z);
	}
}

// Stand-in for Unity's engine: plain-data components and assets (no physics, no rendering), NavMeshAgent.
using System.Collections.Generic;

namespace UnityEngine;

public class Rigidbody : Component {
	public Vector3 velocity, angularVelocity;
	public bool isKinematic;
}

public class Collider : Component { }

public class Collision {
	public Vector3 relativeVelocity;
}

public class Light : Behaviour {
	public float intensity = 1f;
}

public class Camera : Behaviour { }
public class Animator : Behaviour { }
public class Texture2D : Object { }
public class Sprite : Object { }
public class PhysicMaterial : Object { }

public class Material : Object {
	readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

	public void SetColor(string name, Color value) => colors[name] = value;
	public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default;
	// The host's view: the colours set, by name.
	public IReadOnlyDictionary<string, Color> Colors => colors;
}

[System.AttributeUsage(System.AttributeTargets.Class)]
public sealed class ExecuteInEditMode : System.Attribute { }

// Moves its object straight to the destination: there is no navmesh.
public class NavMeshAgent : Behaviour {
	public float speed = 3.5f;
	Vector3 destination;
	bool hasDestination;

	/// <summary>
	/// This stub always returns true and records the target, whereas Unity's SetDestination returns
	/// false when the destination cannot be requested.
	/// </summary>
	public bool SetDestination(Vector3 target) {
		destination = target;
		hasDestination = true;
		return true;
	}

	public float remainingDistance => hasDestination ? Vector3.Distance(transform.position, destination) : 0f;

	internal override void Tick() {
		if (!hasDestination)
			return;
		Vector3 to = destination - transform.position;
		float step = speed * Time.deltaTime, left = to.magnitude;
		// This stub moves at constant speed and snaps onto the destination, whereas Unity's agent
		// speeds up and brakes by its acceleration setting.
		transform.position = left <= step ? destination : transform.position + to * (step / left);
	}
}

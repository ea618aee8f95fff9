using UnityEngine;

/// <summary>
/// Empty component; its Start and Update methods do nothing.
/// </summary>
public class cubeMission : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}

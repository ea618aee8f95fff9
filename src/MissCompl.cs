/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class MissCompl : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}

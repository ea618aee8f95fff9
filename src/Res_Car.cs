/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class Res_Car : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}

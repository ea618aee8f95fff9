/*
 * Runs a ten-second unloading animation started by unload: the body tilts toward finalRotation,
 * the cap opens, effects and ore follow, and at the end everything resets, the truck gets physics
 * back and contr.SetLoader is called.
 */
using UnityEngine;

public class pouring : MonoBehaviour {

	public GameObject finalRotation;
	public GameObject finalCapRotation;
	public GameObject finalCilinderRotation;
	Quaternion initialRotation;
	Quaternion initialCapRotation;
	Quaternion initialCilinderRotation;
	public GameObject truck;
	public GameObject cap;
	public GameObject cilinder1;
	public GameObject cilinder2;
	public GameObject oreEffects;
	public GameObject ore;
	public GControler contr;
	bool isPouring;
	float rotationTime;
	Vector3 oreInitialTransform;
	// Use this for initialization
	void Start () {
		initialRotation = this.transform.localRotation;
		initialCapRotation = cap.transform.localRotation;
		oreInitialTransform = ore.transform.localPosition;
		initialCilinderRotation = cilinder1.transform.localRotation;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (isPouring == true && rotationTime <= 1) {
			// Dividing by 10 makes rotationTime reach 1 after 10 s; the cap uses twice the factor,
			// so it is fully open at 5 s, since Slerp clamps values above 1.
			rotationTime += Time.deltaTime / 10;
			this.transform.localRotation = Quaternion.Slerp (initialRotation,finalRotation.transform.localRotation,rotationTime);
			cap.transform.localRotation = Quaternion.Slerp (initialCapRotation,finalCapRotation.transform.localRotation,rotationTime * 2);
		}

		// Effects start at 3 s and the ore slides from 6 s.
		if (isPouring == true && rotationTime >= 0.3f) {
			oreEffects.SetActive (true);
		}

		if (isPouring == true && rotationTime >= 0.6f) {
			ore.transform.Translate (Vector3.left * Time.deltaTime);
		}

		if (rotationTime >= 1) {
			rotationTime = 0;
			isPouring = false;
			truck.GetComponent<Rigidbody> ().isKinematic = false;
			
			oreEffects.SetActive (false);
			ore.transform.localPosition = oreInitialTransform;
			this.transform.localRotation = initialRotation;
			cap.transform.localRotation = initialCapRotation;
			contr.SetLoader ();
		}
	
	}

	public void unload(){
		isPouring = true;
		// Kinematic holds the truck still until the reset at the end of the animation clears it.
		truck.GetComponent<Rigidbody> ().isKinematic = true;
	
	}
}

/*
 * Hides this object's Image and disables its Button when it starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class hideme : MonoBehaviour {

	

	void Start () {
		GetComponent<Image>().enabled = false;
		
		GetComponent<Button>().enabled = false;
		

	}
	
	void Update () {
		

	}
}

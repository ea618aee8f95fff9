/*
 * Pulses this Image between its starting color and colorFlash while needFlash is true, and
 * restores the starting color once when it turns false.
 */
using UnityEngine;
using UnityEngine.UI;

public class flashBar : MonoBehaviour {

	private Image thisIm;
	public bool needFlash;
	float timer;
	bool up;
	Color startColor;
	bool colorOne;


	public Color colorFlash;

	// Use this for initialization
	void Start () {
		thisIm = GetComponent<Image> ();
		timer = 0;
		startColor = thisIm.color;
	}
	
	// Update is called once per frame
	void Update () {
		if (needFlash == true) {
			colorOne = true; 
			if (up == true) {
				
				timer += Time.deltaTime;
				// timer ramps from 0 to 0.6 s and back, so one full pulse lasts 1.2 s.
				thisIm.color = Color.Lerp (startColor, colorFlash, timer / 0.6f);
				if (timer >= 0.6f) {
					up = false;
				}
			} else {
				timer -= Time.deltaTime;
				thisIm.color = Color.Lerp (startColor, colorFlash, timer / 0.6f);
				if (timer <= 0) {
					up = true;
				}
			}
		} else if (colorOne == true) {
			thisIm.color = startColor;
			colorOne = false;
		}

	}
}

using UnityEngine;
using UnityEngine.UI;

public class fuckOff : MonoBehaviour {

	public int lvlSusla;
	public Sprite grade;



	public Image[] upgradeI = new Image[10];

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Paints the first lvlSusla images with grade, so lvlSusla must not exceed upgradeI's
		// length.
		for (int i = 0; i <= lvlSusla - 1; i++) {
			upgradeI [i].sprite = grade;
		}
	}
}

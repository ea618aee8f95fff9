/*
 * Runs a day-night cycle on this light. seconds loops a 1440-second clock, while colorTimer
 * ping-pongs between 0 and 720. Its fraction of 720 sets the fog colour, the skybox tint and the
 * light intensity.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayNight : MonoBehaviour {

	public Material skyBox;
	private float seconds;
	private float colorTimer;
	private bool toDay;
	public Text timeTEXT;
	public Color dayCol;
	public Color nightCol;
	private Light dirLight;

	void Start () {
		transform.parent = null;
		dirLight = GetComponent<Light>();
		// Starts at a random point from 0 to 719, with colorTimer rising from there.
		seconds = Random.Range(0,1440/2);
		colorTimer = seconds;
		toDay = true;
	}
	
	void Update () {
		seconds += Time.deltaTime;
		if (seconds >= 1440)
        {
			seconds = 0;
        }
		if (toDay)
        {
			colorTimer += Time.deltaTime;
        }
        else
        {
			colorTimer -= Time.deltaTime;
        }
		if (colorTimer >= 1440/2)
        {
			toDay = false;
			colorTimer = 1440 / 2;
        }
		if (colorTimer <= 0)
        {
			toDay = true;
			colorTimer = 0;
        }
		// For example, a colorTimer of 360 gives colours halfway between night and day and an
		// intensity of 0.5.
		RenderSettings.fogColor = Color.Lerp(nightCol,dayCol,colorTimer/(1440/2));
		skyBox.SetColor("_Tint", Color.Lerp(nightCol,dayCol,colorTimer/(1440/2)));
		dirLight.intensity = colorTimer/(1440/2);
	}
}

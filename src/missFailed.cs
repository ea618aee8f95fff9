/*
 * Once enabled, waits 2 s of unscaled time, then moves up 200 units per second until its anchored
 * y reaches 722 and it deactivates.
 */
using UnityEngine;

public class missFailed : MonoBehaviour {


	public bool failed;
	float timer;

	// Use this for initialization
	void Start () {
		timer = 2;
	}

	void OnEnable(){
		failed = true;
	}

	// Update is called once per frame
	void Update () {
		if (GetComponent<RectTransform> ().anchoredPosition.y >= 722) {
			failed = false;
			gameObject.SetActive (false);
		}
		if (failed == true) {
			this.gameObject.SetActive (true);
			if(timer <= 0){
				// Down times negative delta moves upward; unscaled time keeps it moving even when
				// timeScale is 0.
				transform.Translate (Vector3.down * 200 * -Time.unscaledDeltaTime);
			}else
				timer -= Time.unscaledDeltaTime;
			
		} else {
			timer = 2;
			GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		}
	}
}

/*
 * Counts timer down each frame, hiding the current truck's steering wheel texture until it
 * expires, then restores gc.steer and deactivates itself; needs an object named GameControler.
 */
using UnityEngine;

public class loadingTimer : MonoBehaviour {

	public float timer;
	public GControler gc;
	// Use this for initialization
	void Start () {
		gc = GameObject.Find ("GameControler").GetComponent<GControler>();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		timer -= Time.deltaTime;
		if(timer <= 0)
		{
			gc.truckChanger[gc.idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = gc.steer;
			this.gameObject.SetActive(false);
		}
		else
			gc.truckChanger[gc.idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
		
	}
}

/*
 * Spawns random prefabs at child WP waypoints near car, up to maxCountBot.
 */
using UnityEngine;

public class spawnbotonwp : MonoBehaviour

{
	public GameObject[] carPrefs;
	private WP[] WayPoints;
	public int maxCountBot;
	public int currentCountBot;
	public int maxDistanse;
	public int minDistanse;
	public GameObject car;
	private Transform wpForCar;


	// Use this for initialization
	void Awake () 
	{

		WayPoints = GetComponentsInChildren<WP> ();

	}
	
	void Update () 
	{
		if (car) 
		{
			// One random waypoint is tried per frame; a spawn happens only if it lies strictly
			// between minDistanse and maxDistanse from car.
			wpForCar = WayPoints [Random.Range (0, WayPoints.Length)].transform;

			if (Vector3.Distance (car.transform.position, wpForCar.position) < maxDistanse &&
			   Vector3.Distance (car.transform.position, wpForCar.position) > minDistanse &&
			   currentCountBot < maxCountBot) 
			{
				GameObject go = Instantiate (carPrefs [Random.Range (0, carPrefs.Length)], wpForCar.position, 
				                            Quaternion.identity);
				// The bot starts at that waypoint heading to its first next_wps entry; the int
				// Range overload gives a speed from 15 to 22.
				go.GetComponent<Car> ().pustWP = wpForCar;
				go.GetComponent<Car> ().currentWP = wpForCar.GetComponent<WP> ().next_wps [0].transform;
				go.GetComponent<Car> ().spawner = this;
				go.GetComponent<Car> ().agent.speed = Random.Range(15,23);
				currentCountBot++;
			}
		}
	}
}

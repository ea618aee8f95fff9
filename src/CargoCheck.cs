/*
 * Marks a cargo pickup point. Once the active truck, gc.truckChanger[gc.idTruck], is within 20
 * units, TakeCargo sets this city as the truck's start city, starts the mission and hides the
 * parent giver.
 */
using UnityEngine;

public class CargoCheck : MonoBehaviour
{
    private GControler gc;
    public int whatCargo;
    void Start()
    {
        gc = FindObjectOfType<GControler>();
    }


    void Update()
    {
        if (Vector3.Distance(transform.position, gc.truckChanger[gc.idTruck].transform.position) <= 20)
        {
            TakeCargo();
        }
    }

    public void TakeCargo()
    {
        Debug.Log("Cargo Taken!");
        gc.truckChanger[gc.idTruck].GetComponent<TruckManager>().startCity = GetComponent<CityInfo>().cityId;
        // whatCargo is one-based; MissionSet gets it minus one.
        gc.truckChanger[gc.idTruck].GetComponent<TruckManager>().MissionSet(whatCargo-1);
        transform.parent.GetComponent<missionGiverCargo>().Invis();
    }
}

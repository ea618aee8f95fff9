/*
 * Holds the city id that CargoCheck copies into a truck's startCity.
 */
using UnityEngine;

public class CityInfo : MonoBehaviour
{
    public int cityId;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}

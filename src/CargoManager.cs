/*
 * Gives the cargo hit points that drop by each collision's relative impact speed. Once they reach
 * zero, it fails and dismisses the truck's mission.
 */
using UnityEngine;

public class CargoManager : MonoBehaviour
{
    public int MaxHp;
    public float currentHP;
    void Start()
    {
        
    }

    private void OnEnable()
    {
        // Each mission hands the cargo out whole again.
        currentHP = MaxHp;
    }

    void Update()
    {
        if (currentHP <= 0)
        {
            transform.parent.GetComponent<TruckManager>().GameManager.missionFaild();
            transform.parent.GetComponent<TruckManager>().dissmis();
        }
    }

    private void OnCollisionEnter(Collision coll)
    {
        currentHP -= coll.relativeVelocity.magnitude;
    }
}

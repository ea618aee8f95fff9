/*
 * Tracks the loose cargo pieces in a truck body. Awake records each piece's starting pose, and
 * pieces leave the list when they exit the trigger. Update turns the remaining count into
 * cargoPartSaved and fails and dismisses the mission when none remain. OnEnable restores an
 * emptied load.
 */
using System.Collections.Generic;
using UnityEngine;

public class CargoController : MonoBehaviour
{
    public List<GameObject> cargoes;
    public List<GameObject> fullCargoes;
    /// <summary>
    /// Filled in cargoes order at Awake but read by fullCargoes index, so both lists must share one
    /// order.
    /// </summary>
    private List<Positions> cargoesTransforms = new List<Positions>();
    private int fullAmount;
    private int currentAmount;
    public float cargoPartSaved;
    private struct Positions
    {
        public Vector3 positon;
        public Quaternion rotation;
        public Positions(Vector3 p, Quaternion r)
        {
            positon = p;
            rotation = r;
        }
    }
    void Start()
    {
        
    }
    private void Awake()
    {
        fullAmount = cargoes.Count;
        currentAmount = fullAmount;
        for(int i = 0; i < cargoes.Count; i++)
        {
            cargoesTransforms.Add(new Positions(cargoes[i].transform.position, cargoes[i].transform.rotation));
        }
    }
    private void OnEnable()
    {
        // A reload happens only once every piece is lost; a partly emptied load stays as it is.
        if (cargoes.Count == 0)
        {
            for(int i = 0; i < fullCargoes.Count; i++)
            {
                fullCargoes[i].GetComponent<Transform>().position = cargoesTransforms[i].positon;
                fullCargoes[i].GetComponent<Transform>().rotation = cargoesTransforms[i].rotation;
                // Cleared velocities keep reset pieces from carrying old motion.
                fullCargoes[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
                fullCargoes[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                cargoes.Add(fullCargoes[i]);
            }
        }
        cargoPartSaved = 1f;
    }
    void Update()
    {
        currentAmount = cargoes.Count;
        // The fraction of pieces still inside; for example, 3 of 4 gives 0.75.
        cargoPartSaved = (float)currentAmount / fullAmount;
        if (currentAmount <= 0)
        {
            transform.parent.GetComponent<TruckManager>().GameManager.missionFaild();
            transform.parent.GetComponent<TruckManager>().dissmis();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.tag == "CargoElement")
        {
            cargoes.Remove(other.gameObject);
            
        }
    }
}

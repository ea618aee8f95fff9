using UnityEngine;

public class missionGiverCargo : MonoBehaviour {

	public GameObject[] cargos;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Hides every cargo object, then this object itself.
	/// </summary>
	public void Invis(){
		foreach(GameObject g in cargos){
			g.SetActive (false);
		}
		this.gameObject.SetActive (false);
	}
}

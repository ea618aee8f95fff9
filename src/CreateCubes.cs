/*
 * Also runs in edit mode. CreateCube clones wpPrefab at this node's pose as a sibling and links it
 * as this node's first successor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CreateCubes : MonoBehaviour {

	public GameObject wpPrefab;

	public void  CreateCube (){
		GameObject go= Instantiate(wpPrefab,transform.position,transform.rotation);
		go.transform.parent = transform.parent;
		GetComponent<WP>().next_wps[0] = go.transform;
		go.name = "Node";
	}
}

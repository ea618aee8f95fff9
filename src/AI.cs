/*
 * Moves this object along a graph of waypoints. Start falls back to the nearest WP-tagged object
 * when no node is assigned. Update then turns toward curNode and walks forward until within 1.5
 * units, when FindNewNode picks a random successor and stores the reached node in preNode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI : MonoBehaviour {

	public GameObject ragdoll;
	public float speed = 0.04f;
	public float damping = 6.0f;
	public GameObject[] possibleNodes;
	public GameObject curNode;
	public GameObject preNode;
	private GameObject newNode;
	public bool doesAnimations = true;
	public bool doesActions;
	public bool dontBackTrack;
	public bool animanim;
	public bool male;
	private Animator animator;

	void  Start (){
		if(curNode == null){
			curNode = FindStartNode();
		}
	}
	
	void  Awake (){

	}
	
	public void Update (){
		if(curNode != null){
			// The rotation is recomputed only every third frame. With damping 6 at 60 fps, each
			// slerp covers 0.3 of the remaining turn.
			if(Time.frameCount%3 == 0){
				var rot = Quaternion.LookRotation(curNode.transform.position - transform.position);
					transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 3.0f * damping);
			}
			if(Vector3.Distance(curNode.transform.position, transform.position) > 1.5f){
				// Translate works in local space, so the object closes on the node only because it
				// has been turned to face it.
				transform.Translate( Vector3.forward * speed * Time.deltaTime );
			}
			else{
				curNode = FindNewNode();
				newNode = null;
			}
		}
		if(curNode == null){
			return;
		}
	}
	
	public GameObject FindNewNode (){
		// The int overload excludes its upper bound, so r is a valid index whenever curNode's WP
		// has at least one successor.
		var r = Random.Range(0,curNode.GetComponent<WP>().next_wps.Count);
		newNode = curNode.GetComponent<WP>().next_wps[r].gameObject;
		preNode = curNode;
		return newNode;
	}

	/// <summary>
	/// Returns the nearest "WP"-tagged object by squared distance, or this object itself when none
	/// exist.
	/// </summary>
	public GameObject FindStartNode (){
		var min = Mathf.Infinity;
		var nearestNode = gameObject;
		var waypoints = GameObject.FindGameObjectsWithTag("WP");
		foreach (var t in waypoints)
		{
			var diff = t.transform.position - transform.position;
			var curDistance = diff.sqrMagnitude;
			if (curDistance < min)
			{
				nearestNode = t;
				min = curDistance;
			}
		}
		return nearestNode;
	}
	
	void  LateUpdate (){
		
	}

	IEnumerator DoAction (){
		speed = 0.0f;
		// Int overload, so the pause lasts 3 to 11 whole seconds.
		yield return new WaitForSeconds(Random.Range(3,12));
		speed = 2.0f;
	}
}

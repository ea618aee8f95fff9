/*
 * Holds links from a waypoint to its following waypoints and, in the editor, draws each non-null
 * link as a magenta line raised 0.2 units.
 */
using System.Collections.Generic;
using UnityEngine;

public class WP : MonoBehaviour
{
	public List<Transform> next_wps;

	public GameObject wpPrefab;

	public Transform prev_wps;

	private void OnDrawGizmos()
	{
		foreach (Transform next_wp in next_wps)
		{
			if (next_wp != null)
			{
				Gizmos.color = Color.magenta;
				Gizmos.DrawLine(new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z), new Vector3(next_wp.position.x, next_wp.position.y + 0.2f, next_wp.position.z));
			}
		}
	}
}

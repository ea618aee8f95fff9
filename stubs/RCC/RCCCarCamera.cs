// Stand-in for the RCC camera script: the fields the game sets; it renders nothing.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
	public float height;
	public float heightOffset;
	public float distance;
	public Transform playerCar;
}

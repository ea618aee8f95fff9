// Stand-in for the RCC car-controller script: the fields the game sets and reads, no vehicle physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public Texture2D steeringWheelTexture;
	public float steerAngle;
	public float maxspeed;
	public float engineTorque;
	public float speed;
	public bool useAccelerometerForSteer;
	public bool steeringWheelControl;
}

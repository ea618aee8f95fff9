// Stand-in for the RCC on-screen pedal script: the pedal's input, which the game clears.
using UnityEngine;

public class RCCUIController : MonoBehaviour
{
	public float input;
}

// Stand-in for the RCC per-vehicle camera settings script; the game only switches it on and off.
using UnityEngine;

public class RCCCarCameraConfig : MonoBehaviour
{
}

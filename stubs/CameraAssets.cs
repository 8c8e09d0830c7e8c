// Stand-ins for the camera assets: the game only switches them on and off.
using UnityEngine;

public class SU_CameraFollow : MonoBehaviour { }

public class CameraShake : MonoBehaviour { }

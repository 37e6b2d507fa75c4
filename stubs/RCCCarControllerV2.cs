// Stand-in for the car-physics asset's car controller: only the top speed that camControl sets;
// no physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public float maxspeed;
}

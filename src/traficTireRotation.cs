using UnityEngine;

public class traficTireRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {

			// Spins a fixed 10 degrees per frame, so the speed depends on frame rate.
			transform.Rotate (10, 0, 0);
	}
}

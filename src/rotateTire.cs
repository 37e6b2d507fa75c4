using UnityEngine;

public class rotateTire : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Tires stop spinning during a catch, until OK() clears isCollid.
		if (!collisionManager.isCollid)
			transform.Rotate (10, 0, 0);
	}
}

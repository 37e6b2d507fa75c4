/*
 * Moves a camera from initialPos to target once per request. Setting the static isLerp starts one
 * Transition on the next Update, which also clears the flag. When the move ends, the camera jumps
 * to startPos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class lerp_cam : MonoBehaviour
{

	public Transform target, initialPos;
	public Camera lerpCam;
	public Transform startPos;
	public float transitionDuration = 3.5f;
	public static bool isLerp;

	// Use this for initialization
	void Start ()
	{
		isLerp = false;
	}

	// Update is called once per frame
	void Update ()
	{
		if (isLerp) {
			isLerp = false;
			StartCoroutine (Transition ());
		}
	}

	IEnumerator Transition ()
	{
		float t = 0.0f;
		while (t < 1.0f) {
			// With time scale 1 and the default 3.5, t reaches 1 after about 3.5 s. While the time
			// scale is 0, as setDefaultCam sets it, t stops advancing.
			t += Time.deltaTime * (Time.timeScale / transitionDuration);
			lerpCam.transform.position = Vector3.Lerp (initialPos.position, target.position, t);
			lerpCam.transform.rotation = Quaternion.Lerp (initialPos.rotation, target.rotation, t);

			yield return 0;
		}
		lerpCam.transform.position = startPos.position;
		lerpCam.transform.rotation = startPos.rotation;
	}
}

/*
 * Sets up the level's camera rig from the menu choices. On Awake it activates the player car at
 * MainMenu.count and sets the thief car's top speed from MainMenu.crCount. After 5 s it raises the
 * main camera's depth to 1.
 */
using UnityEngine;

public class camControl : MonoBehaviour {
	public Camera mainCam;
	public GameObject[] cars;
	public GameObject ThiefCar;
	public GameObject[] thief;
	public Transform target ;
	public GameObject[] thiefPic;
	void Awake()
	{
		cars [MainMenu.count].SetActive (true);
		thiefCar();
	}
	void Start()
	{
	Invoke("changeDepth",5f);
	}
	void Update () {
		thief [MainMenu.crCount].SetActive (true);
		thiefPic [MainMenu.crCount].SetActive (true);
		transform.LookAt(target);
		transform.Translate (Vector3.right * Time.deltaTime);

	}

	public void changeDepth()
	{
		mainCam.depth = 1;
	}
	public void thiefCar()
	{
		// crCount values 0, 1 and 2 give max speeds of 2500, 3500 and 4000. Any other value leaves
		// the speed as set on the car.
		if (MainMenu.crCount == 0) {
			ThiefCar.GetComponent<RCCCarControllerV2> ().maxspeed = 2500f;
		} else if (MainMenu.crCount == 1) {
			ThiefCar.GetComponent<RCCCarControllerV2> ().maxspeed = 3500f;
		} else if (MainMenu.crCount == 2) {
			ThiefCar.GetComponent<RCCCarControllerV2> ().maxspeed = 4000f;
		}
	}
}

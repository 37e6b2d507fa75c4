/*
 * Runs arrests and crash damage in a level. A trigger tagged enemyCar counts an arrest. Once
 * MainMenu.totalEnemy is used up, it freezes both cars, starts lerp_cam's camera move and
 * completes the level one second later. Otherwise it activates the next enemy and pauses on a
 * panel until OK. Traffic triggers raise a health slider by the level's damage and fail the level
 * at 100. The static flags are read by UIManager, Timer and the tire scripts.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class collisionManager : MonoBehaviour {
	
	public static bool isCollid;

	public Camera playerCam;
	public GameObject completePanal,nextEnemyPanal,Player,map,HUD,lvlOverPanal,MinMap,btnMap;
	public Slider PlayerHealth,slid_Capture;

	public List<GameObject> EnemyCars;

	public static int arrestedEnemy;

	GameObject currentEnemy;

	int total_enemy;
	public GameObject testingCars,dramaScene;

	public GameObject mainCam;

	public static bool isComplete,isFailed,isEnemy;
	public GameObject RCCCanvas;

	public Text totalcoinsText;


	// Use this for initialization
	void Start () {

		RCCCanvas.SetActive (true);
		mainCam.SetActive (true);
		// Static flags keep their values across scene loads, so they are cleared here for each new
		// level attempt.
		isEnemy = isFailed = isComplete = false;
		total_enemy = MainMenu.totalEnemy;

		arrestedEnemy = 0;

		HUD = GameObject.Find ("HUD");

		isCollid = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "enemyCar") {
			currentEnemy = col.gameObject;
			col.GetComponent<bl_MiniMapItem> ().DestroyItem (col);
			// isCollid stays true from an arrest until OK resets it, so further enemy contacts in
			// that window count nothing. It also stops rotateTire spinning.
			if (!isCollid) {
				arrestedEnemy += 1;
				total_enemy -= 1;
				isCollid = true;

				// Example with totalEnemy 3: the first arrest leaves 2 and activates EnemyCars[1],
				// the second leaves 1 and activates EnemyCars[2], and the third reaches 0 and
				// completes the level.
				if (total_enemy <= 0) {
					playerCam.depth = 2;
					lerp_cam.isLerp = true;
					Player.GetComponent<Rigidbody> ().isKinematic = true;
					col.GetComponent<Rigidbody> ().isKinematic = true;

					if (UIManager.isMap) {
						MinMap.GetComponent<bl_MiniMap> ().ToggleSize ();
						UIManager.isMap = false;

					}

					Invoke ("lvlComplete", 1f);
				} else {
					isEnemy = true;
					playerCam.depth = 2;
					lerp_cam.isLerp = true;
					isCollid = true;
					col.GetComponent<Rigidbody> ().isKinematic = true;
					Player.GetComponent<Rigidbody> ().isKinematic = true;
					EnemyCars [arrestedEnemy].SetActive (true);

					if (UIManager.isMap) {
						MinMap.GetComponent<bl_MiniMap> ().ToggleSize ();
						UIManager.isMap = false;
				
					}

					Invoke ("setDefaultCam", 1f);
				}

			}
				
		}
		if (col.gameObject.tag == "traffic") {
			Debug.Log ("you are in ttrafficcollider");
			// Damage per hit is the level times 5. On level 4 each hit adds 20, so the fifth hit
			// reaches 100.
			PlayerHealth.value += MainMenu.current_lvl*5;
			// These checks stop later hits from scheduling the failure again once the level has
			// ended or an ending is already pending.
			if (PlayerHealth.value >= 100 && !isComplete && !isFailed && !IsInvoking ("lvlComplete") && !IsInvoking ("lvlFailed")) {
				playerCam.depth = 2;
				lerp_cam.isLerp = true;
				Debug.Log ("you are in ttrafficc iffff");
				Player.GetComponent<Rigidbody> ().isKinematic = true;
				col.GetComponent<Rigidbody> ().isKinematic = true;

				if (UIManager.isMap) {
					MinMap.GetComponent<bl_MiniMap> ().ToggleSize ();
					UIManager.isMap = false;
				}
				Invoke ("lvlFailed", 1f);
			}
		}
	}
    void OnCollisionEnter(Collision col)
    {
        // Matches by object name rather than tag, and removes that object on a physical collision.
        if (col.gameObject.name == "traffic") {
            print(col.gameObject.name);
            Destroy(col.gameObject);
        }
    }

	public void setDefaultCam(){
		playerCam.depth = 0;
		nextEnemyPanal.SetActive (true);
		currentEnemy.SetActive (false);
		Player.GetComponent<Rigidbody> ().isKinematic = false;
		// Time stays stopped until OK restores the time scale and clears isCollid.
		Time.timeScale = 0f;
	}

	public void OK(){
		if (UIManager.isMap) {
				MinMap.GetComponent<bl_MiniMap> ().ToggleSize ();
				UIManager.isMap = false;
			}
		isEnemy = false;
		nextEnemyPanal.SetActive (false);
		Time.timeScale = 1f;
		isCollid = false;
	}

	public void fnc_HUD(){
		HUD.SetActive (!HUD.activeSelf);
	}

	public void lvlComplete(){
		
		mainCam.SetActive (false);
		btnMap.SetActive (false);
		isComplete = true;
		// The reached level and 5 score points are saved only when this level is at or beyond the
		// saved one, so replaying an earlier level adds no score. The 700 coins below are paid on
		// every completion.
		if (PlayerPrefs.GetInt ("lvl") <= MainMenu.current_lvl) {
			PlayerPrefs.SetInt ("lvl", MainMenu.current_lvl);
			PlayerPrefs.SetInt ("Completedscore", PlayerPrefs.GetInt ("Completedscore") + 5);
		}
			drama ();
		RCCCanvas.SetActive (false);
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 700);
		totalcoinsText.text = PlayerPrefs.GetInt ("coins").ToString ();
	}

	public void lvlFailed(){
		Time.timeScale = 0;
		RCCCanvas.SetActive (false); 
		dramaScene.SetActive (false);
		mainCam.SetActive (true);
		btnMap.SetActive (false);
		isFailed = true;
		AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp ();
		RCCCanvas.SetActive (false);
		lvlOverPanal.SetActive (true);
		Time.timeScale = 0f;
	}

	public void drama(){
		testingCars.SetActive (false);
		dramaScene.SetActive (true);
		completePanal.SetActive (true);
		AdsManager.Instance.CompleteAd_Unity_Admob_Applovin_StartAppIntertitial ();

	}

}

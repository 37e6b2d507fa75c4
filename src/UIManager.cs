using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Gameplay UI: pause, resume, restart and navigation. Its statics are shared with MainMenu, Timer
/// and collisionManager.
/// </summary>
public class UIManager : MonoBehaviour {

	public GameObject pausePanal;
	public static bool isNext,isStaring,isAccelrate,isMap;

	public GameObject MinMap; 
	public GameObject btn_map;
	GameObject Player;

	// Use this for initialization
	void Start () {
		isMap = false;
		if (PlayerPrefs.GetInt ("sound") == 0) {
			AudioListener.pause = false;
		} else {
			AudioListener.pause = true;
		}
		isNext = false;
		Player = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void fnc_Restart(){
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
	}

	public void fnc_MianMenu(){

        // The time scale is restored before the coroutine, because a paused scale would stall this
        // scene's WaitForSeconds.
        Time.timeScale = 1;
        StartCoroutine("mainmenuads");
	}
	IEnumerator mainmenuads()
	{
		
		int frame = 0;
		while(frame<=40)
		{
			yield return new WaitForSeconds(0f);
			frame++;
		}
		
		// Scene 0 is assumed to be the main menu.
		Application.LoadLevel(0);
	}

	//Game UI features like pause, restart, next level
	public void pause(){
		// Pause is ignored once the level is complete, failed or showing the next-enemy panel.
		if (!collisionManager.isComplete && !collisionManager.isFailed && !collisionManager.isEnemy) {
			if (isMap) {	
				MinMap.GetComponent<bl_MiniMap> ().ToggleSize ();
				isMap = false;
				AdsManager.Instance.PauseAd_Unity_Heyzapp_admob_applovin_Startapp ();
				pausePanal.SetActive (true);
				// The enlarged map is shrunk first, and time stops 1s later through stopTime(), unless
				// fnc_Resume cancels it.
				Invoke ("stopTime", 1f);

			} else {

				AdsManager.Instance.PauseAd_Unity_Heyzapp_admob_applovin_Startapp ();
				pausePanal.SetActive (true);
				Time.timeScale= 0;
			}
			btn_map.SetActive (false);
		}
	
	}

	public void fnc_Resume(){
		btn_map.SetActive (true);
		if (isMap) {
			isMap = false;
		}
		pausePanal.SetActive (false);
		CancelInvoke ("stopTime");
		Time.timeScale= 1;
		// resumeTime sets the scale to 1 again one second later, which is a repeat of the line above.
		Invoke ("resumeTime", 1f);
		AdsManager.Instance.HideBanner ();
	}

	public void fnc_next(){
      	isNext = true;
		Time.timeScale = 1f;
		// Loads the previous scene, assumed to be the menu, where isNext opens the level list.
		Application.LoadLevel(Application.loadedLevel -1);
	}
	
	

	/// <summary>
	/// Cycles through three states: neither flag, isStaring only, then both, then back to neither.
	/// </summary>
	public void controlSwitch(){

		if (!isStaring && !isAccelrate) {
			isStaring = true;
		}else if (!isAccelrate && isStaring) {
			isAccelrate = true;
		}else{
			isStaring = false;
			isAccelrate = false;
		}
	}

	public void map(){
		if (isMap) {
		
			isMap = false;
		} else {
		
			isMap = true;
		}
	}

	void stopTime(){
		Time.timeScale = 0f;
	}
	void resumeTime(){
		Time.timeScale = 1f;
	}

	public void OK(){
		Player.GetComponent<collisionManager> ().OK ();
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level countdown. The start time shrinks by 10 seconds per level, so level 3 gets 250-30 = 220s.
/// When it runs out, the level fails once.
/// </summary>
public class Timer : MonoBehaviour {

	private float total_time;

	public Text txt_time;
	public GameObject lvlOverPanal,MinMap;
	bool lvlover;



	// Use this for initialization
	void Start () {
	lvlover = false;
		total_time = 250f;
		total_time -= MainMenu.current_lvl * 10;
	}
	
	// Update is called once per frame
	void LateUpdate () {

		// The time stops decreasing once it is negative, so it can end slightly below zero.
		if (total_time >= 0)
			total_time = total_time - Time.deltaTime;

		txt_time.text = string.Format("{0}:{1:00}", (int)total_time  / 60, (int)total_time  % 60);

		if (total_time<=0 && !lvlover) {
		collisionManager.isFailed = true;

			// With the enlarged map open, the pause is delayed 2s through stopTime(), presumably so the
			// map can shrink first.
			if (UIManager.isMap) {
				MinMap.GetComponent<bl_MiniMap>().ToggleSize();
				UIManager.isMap = false;

					lvlover = true;
			lvlOverPanal.SetActive (true);
			Invoke ("stopTime", 2f);
			AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp ();
			} else {

				AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp ();
				lvlover = true;
		lvlOverPanal.SetActive (true);
			Time.timeScale = 0f;
			}
		}
	}

	void stopTime(){
		Time.timeScale = 0f;
	}
}

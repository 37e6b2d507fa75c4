/*
 * Drives the gameplay scene through the example host. Each test opens the menu with chosen prefs,
 * chooses a level, then sends button names and trigger or wait commands through Game.Run and
 * asserts on the scripts' objects and the engine's statics. A command other than wait is followed
 * by one frame. "wait s" runs round(s × 60) frames, each adding Time.timeScale / 60 seconds. So
 * while timeScale is 0, waits add no time and WaitForSeconds delays never come due.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The gameplay scene's jobs, through the example's scene 1 as the menu's level choice reaches it.
public class GameplayTests : Host {
	/// <summary>
	/// Counts inactive objects too and takes the first; with none the array index throws and the
	/// test fails.
	/// </summary>
	static T Find<T> () => Object.FindObjectsOfType<T> (true) [0];
	/// <summary>
	/// Looked up on each use, so after a reload it is the new scene's script;
	/// RestartMainMenuAndNext relies on this to compare the old one with the new.
	/// </summary>
	static collisionManager Cm => Find<collisionManager> ();

	void Play (int level, int enemies, params (string, int)[] prefs) {
		Open (prefs);
		// "wait 1" is 60 frames, which is past the menu's loading delay, so the gameplay scene is
		// loaded and its scripts' Awake and Start have run before the test goes on.
		Do ("MainMenu.total_enemy " + enemies, "MainMenu.fnc_lvlSlection " + level, "wait 1");
	}

	void EnlargeMap () {
		Do ("UIManager.map", "bl_MiniMap.ToggleSize");
	}

	[Fact]
	public void LevelStartShowsTheChosenCarAndThiefWithItsSpeedAndTime () {
		Open (("MyCar", 2), ("sound", 1));
		// Two next presses move the criminal choice from the first to the third, and MyCar is 2,
		// so the test expects index 2 of each intro list to be the one shown.
		Do ("MainMenu.criminalNxtBtn", "MainMenu.criminalNxtBtn", "MainMenu.fnc_lvlSlection 3", "wait 1");
		var intro = Find<camControl> ();
		Assert.True (intro.cars [2].activeSelf && intro.thief [2].activeSelf && intro.thiefPic [2].activeSelf);
		Assert.False (intro.cars [0].activeSelf || intro.thief [0].activeSelf);
		Assert.Equal (4000f, intro.ThiefCar.GetComponent<RCCCarControllerV2> ().maxspeed);
		Assert.Equal ("3:39", Find<Timer> ().txt_time.text);
		Assert.True (AudioListener.pause);
		var before = intro.transform.position;
		Do ("wait 1");
		Assert.NotEqual (before, intro.transform.position);
		Do ("wait 3");
		// Still the -1 that the host set; one more second later it should be 1.
		Assert.Equal (-1f, intro.mainCam.depth);
		Do ("wait 1");
		Assert.Equal (1f, intro.mainCam.depth);
	}

	[Fact]
	public void TimeOutFailsTheLevel () {
		Play (10, 1);
		// 149 seconds of frames at time scale 1 leave the level running; the next second must end
		// it.
		Do ("wait 149");
		Assert.False (Cm.lvlOverPanal.activeSelf);
		Do ("wait 1");
		Assert.True (Cm.lvlOverPanal.activeSelf && collisionManager.isFailed);
		Assert.Equal (0f, Time.timeScale);
		Assert.Contains ("Ad: level failed ad", log.ToString ());
	}

	[Fact]
	public void TimeOutWithTheMapEnlargedShrinksItAndStopsTimeLater () {
		Play (10, 1);
		EnlargeMap ();
		// With the map enlarged the level still ends, but the time scale stays 1 at first and is 0
		// two seconds later.
		Do ("wait 150");
		Assert.True (Cm.lvlOverPanal.activeSelf);
		Assert.False (UIManager.isMap || Find<bl_MiniMap> ().enlarged);
		Assert.Equal (1f, Time.timeScale);
		Do ("wait 2");
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void CatchingEachEnemyAndTheLastCompletesTheLevel () {
		Play (2, 2, ("lvl", 1));
		var enemy = Cm.EnemyCars [0];
		// Only EnemyCars[0] is active when the scene is built, so the tag lookup finds it.
		Do ("trigger enemyCar");
		Assert.True (enemy.GetComponent<Rigidbody> ().isKinematic && Cm.Player.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (Cm.EnemyCars [1].activeSelf);
		Assert.Null (enemy.GetComponent<bl_MiniMapItem> ());
		Do ("wait 1");
		Assert.True (Cm.nextEnemyPanal.activeSelf);
		Assert.False (enemy.activeSelf || Cm.Player.GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal (0f, Time.timeScale);
		Do ("UIManager.OK");
		Assert.False (Cm.nextEnemyPanal.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		// The first catch showed EnemyCars[1], so this trigger hits the second and last enemy.
		Do ("trigger enemyCar", "wait 1");
		Assert.True (Cm.completePanal.activeSelf && Cm.dramaScene.activeSelf && collisionManager.isComplete);
		Assert.False (Cm.testingCars.activeSelf || Cm.mainCam.activeSelf);
		Assert.Equal ((2, 5, 700), (PlayerPrefs.GetInt ("lvl"), PlayerPrefs.GetInt ("Completedscore"), PlayerPrefs.GetInt ("coins")));
		Assert.Equal ("700", Cm.totalcoinsText.text);
		Assert.Contains ("Ad: level complete interstitial", log.ToString ());
	}

	[Fact]
	public void AnEarlierLevelAddsCoinsButNoProgress () {
		Play (1, 1, ("lvl", 3));
		Do ("trigger enemyCar", "wait 1");
		Assert.True (collisionManager.isComplete);
		Assert.Equal ((3, 0, 700), (PlayerPrefs.GetInt ("lvl"), PlayerPrefs.GetInt ("Completedscore"), PlayerPrefs.GetInt ("coins")));
	}

	[Fact]
	public void TrafficHitsAddDamageUntilTheLevelFails () {
		Play (10, 1);
		Do ("trigger traffic");
		Assert.Equal (50f, Cm.PlayerHealth.value);
		Do ("wait 1");
		Assert.False (Cm.lvlOverPanal.activeSelf);
		Do ("trigger traffic", "wait 1");
		Assert.True (Cm.lvlOverPanal.activeSelf && collisionManager.isFailed);
		Assert.Equal (0f, Time.timeScale);
		// GameObject.Find sees only active objects, so this holds whether the hit traffic car is
		// destroyed or hidden.
		Do ("collide traffic");
		Assert.Null (GameObject.Find ("traffic"));
	}

	[Fact]
	public void PauseAndResume () {
		Play (1, 1);
		var ui = Find<UIManager> ();
		Do ("UIManager.pause");
		Assert.True (ui.pausePanal.activeSelf);
		Assert.False (ui.btn_map.activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Do ("UIManager.fnc_Resume");
		Assert.False (ui.pausePanal.activeSelf);
		Assert.True (ui.btn_map.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		EnlargeMap ();
		Do ("UIManager.pause");
		Assert.False (UIManager.isMap || Find<bl_MiniMap> ().enlarged);
		Assert.Equal (1f, Time.timeScale);
		Do ("wait 1");
		Assert.Equal (0f, Time.timeScale);
		Do ("UIManager.fnc_Resume");
		EnlargeMap ();
		// Pausing and resuming at once with the map enlarged must not leave time stopped two
		// seconds later.
		Do ("UIManager.pause", "UIManager.fnc_Resume", "wait 2");
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void NoPauseOnceTheLevelIsComplete () {
		Play (1, 1);
		Do ("trigger enemyCar", "wait 1", "UIManager.pause");
		Assert.False (Find<UIManager> ().pausePanal.activeSelf);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void RestartMainMenuAndNext () {
		Play (1, 1);
		var first = Cm;
		Do ("UIManager.pause", "UIManager.fnc_Restart");
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotSame (first, Cm);
		Assert.Equal (1f, Time.timeScale);
		Do ("UIManager.fnc_MianMenu", "wait 0.5");
		Assert.Equal (1, Application.loadedLevel);
		Do ("wait 0.5");
		Assert.Equal (0, Application.loadedLevel);
		Do ("MainMenu.fnc_lvlSlection 1", "wait 1", "trigger enemyCar", "wait 1", "UIManager.fnc_next", "wait 0.1");
		Assert.True (MainMenu.instance.pnl_lvlPanal.activeSelf);
		// GetChild(1) is the level2 button, which finishing level 1 should unlock.
		Assert.True (MainMenu.instance.btnContainer.transform.GetChild (1).GetComponent<UnityEngine.UI.Button> ().interactable);
	}

	[Fact]
	public void ControlSwitchMapAndHudButtons () {
		Play (1, 1);
		Do ("UIManager.controlSwitch");
		Assert.True (UIManager.isStaring && !UIManager.isAccelrate);
		Do ("UIManager.controlSwitch");
		Assert.True (UIManager.isStaring && UIManager.isAccelrate);
		Do ("UIManager.controlSwitch");
		Assert.False (UIManager.isStaring || UIManager.isAccelrate);
		Do ("UIManager.map");
		Assert.True (UIManager.isMap);
		Do ("UIManager.map");
		Assert.False (UIManager.isMap);
		Do ("collisionManager.fnc_HUD");
		Assert.False (Cm.HUD.activeSelf);
		Do ("collisionManager.fnc_HUD");
		Assert.True (Cm.HUD.activeSelf);
	}

	[Fact]
	public void CutSceneCameraMovesToItsTargetThenToItsStart () {
		Play (1, 1);
		var cam = Find<lerp_cam> ();
		Do ("trigger enemyCar", "wait 1.75");
		// 1.75 s is 105 frames; by then the camera's height should lie between the host's initial
		// height 10 and its target height 2.
		Assert.InRange (cam.lerpCam.transform.position.y, 5.5f, 6.5f);
		Do ("wait 2");
		// Two seconds more should bring it exactly onto the start position that the host set.
		Assert.Equal (cam.startPos.position, cam.lerpCam.transform.position);
	}

	[Fact]
	public void PlayerTiresStopDuringACatchAndTrafficTiresAlwaysTurn () {
		Play (1, 2);
		var player = Cm.transform;
		var traffic = GameObject.Find ("traffic").transform;
		// Quaternions compare field by field, so any turn of the tires between frames makes them
		// unequal.
		var turned = player.rotation;
		Do ("wait 0.1");
		Assert.NotEqual (turned, player.rotation);
		Do ("trigger enemyCar");
		turned = player.rotation;
		var trafficTurned = traffic.rotation;
		Do ("wait 0.5");
		Assert.Equal (turned, player.rotation);
		Assert.NotEqual (trafficTurned, traffic.rotation);
		Do ("wait 0.5", "UIManager.OK");
		Assert.NotEqual (turned, player.rotation);
	}
}

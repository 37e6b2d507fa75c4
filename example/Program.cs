// The engine's host part, as the game's player build does it: registers the menu scene (0) and
// the gameplay scene (1), builds them from code as the scenes hold them, runs frames and reads
// commands from standard input, one a line (README.md lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game {
	static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject> ();

	public static void Main () {
		Start ();
		Engine.Frame ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Start () {
		Engine.Start (("MainMenu", Menu), ("Gameplay", Gameplay));
	}

	public static void Run (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words [0] == "wait") {
			for (int i = (int) Math.Round (double.Parse (words [1], CultureInfo.InvariantCulture) * 60); i > 0; i--)
				Engine.Frame ();
			return;
		} else if (words [0] == "show") {
			Show ();
			return;
		} else if (words [0] == "trigger" || words [0] == "collide") {
			var player = GameObject.FindGameObjectWithTag ("Player");
			var other = words [0] == "trigger" ? GameObject.FindGameObjectWithTag (words [1]) : GameObject.Find (words [1]);
			if (player == null || other == null) {
				Console.WriteLine ("No player or no " + words [1] + " in play");
				return;
			}
			if (words [0] == "trigger")
				player.SendMessage ("OnTriggerEnter", other.GetComponent<Collider> ());
			else
				player.SendMessage ("OnCollisionEnter", new Collision { gameObject = other });
		} else {
			// A tap on a button wired to Class.method, with the int that the button passes.
			var name = words [0].Split ('.');
			var script = Object.FindObjectsOfType<MonoBehaviour> (true).FirstOrDefault (b => b.GetType ().Name == name [0]);
			if (name.Length != 2 || script?.GetType ().GetMethod (name [1]) == null) {
				Console.WriteLine ("No " + words [0] + " in this scene");
				return;
			}
			script.gameObject.SendMessage (name [1], words.Length > 1 ? int.Parse (words [1]) : null);
		}
		Engine.Frame ();
	}

	static void Show () {
		Console.WriteLine ("scene " + Application.loadedLevel + ", time scale " + Time.timeScale + ", sound paused " + AudioListener.pause);
		Console.WriteLine ("active: " + string.Join (" ", Object.FindObjectsOfType<Transform> ().Select (t => t.gameObject.name)));
		foreach (var c in Object.FindObjectsOfType<Component> (true)) {
			string state = c switch {
				Text t => "text \"" + t.text + "\"",
				Slider s => "value " + s.value,
				Button b => "interactable " + b.interactable,
				Image i => "sprite " + i.sprite?.name,
				Camera cam => "depth " + cam.depth + " at " + cam.transform.position,
				bl_MiniMap m => "enlarged " + m.enlarged,
				RCCCarControllerV2 r => "maxspeed " + r.maxspeed,
				_ => null
			};
			if (state != null)
				Console.WriteLine ("  " + c.gameObject.name + ": " + state);
		}
		Console.WriteLine ("prefs: " + string.Join (" ", "coins lvl Completedscore MyCar car2 car3 car4 sound".Split (' ').Select (k => k + "=" + PlayerPrefs.GetInt (k))));
	}

	// The object of that name in the scene being built, made (active or hidden) if it isn't yet.
	static GameObject Make (string name, bool active) {
		if (!made.TryGetValue (name, out var go)) {
			made [name] = go = new GameObject (name);
			go.SetActive (active);
		}
		return go;
	}

	static GameObject[] Many (string name, int count) {
		return Enumerable.Range (0, count).Select (i => Make (name + i, false)).ToArray ();
	}

	static void Parent (string parent, string children) {
		foreach (var child in children.Split (' '))
			made [child].transform.SetParent (made [parent].transform);
	}

	// Fills the script's public fields with objects named after them, as the scene wires them: a
	// GameObject is hidden unless named in shown, a component's object is active.
	static T Wire<T> (T script, string shown) where T : MonoBehaviour {
		foreach (var f in typeof (T).GetFields (System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)) {
			var type = f.FieldType;
			if (type == typeof (Sprite))
				f.SetValue (script, new Sprite { name = f.Name });
			else if (type == typeof (GameObject))
				f.SetValue (script, Make (f.Name, shown.Split (' ').Contains (f.Name)));
			else if (typeof (Component).IsAssignableFrom (type)) {
				var go = Make (f.Name, true);
				f.SetValue (script, go.GetComponent (type) ?? go.AddComponent (type));
			}
		}
		return script;
	}

	static void Menu () {
		made.Clear ();
		var menu = Wire (Make ("MainMenu", true).AddComponent<MainMenu> (), "pnl_mainPnal levelUnlockBtn CarUnlockBtn btnContainer SelectBtn criminal1 crNext");
		menu.gameObject.AddComponent<ShareApp> ();
		Object.Destroy (menu.currentCar);
		menu.currentCar = null;
		menu.sound.gameObject.AddComponent<Image> ();
		for (int i = 1; i <= 10; i++) {
			var level = Make ("level" + i, true);
			level.AddComponent<Button> ().interactable = false;
			level.transform.SetParent (menu.btnContainer.transform);
		}
		Parent ("pnl_mainPnal", "levelUnlockBtn CarUnlockBtn sound");
		Parent ("pnl_CarShowPnal", "nextBtn prevBtn carLock2 carLock3 carLock4 BuyBtn SelectBtn noCoins networkErrorPnal");
		Parent ("pnl_CriminalPanal", "criminal1 criminal2 criminal3 crNext crPrev");
		Parent ("pnl_lvlPanal", "btnContainer");
	}

	static void Gameplay () {
		made.Clear ();
		var player = Make ("Player", true);
		player.tag = "Player";
		player.AddComponent<Rigidbody> ();
		player.AddComponent<rotateTire> ();
		var cm = Wire (player.AddComponent<collisionManager> (), "map HUD MinMap btnMap testingCars mainCam RCCCanvas");
		cm.PlayerHealth.maxValue = 100;
		cm.EnemyCars = Many ("EnemyCar", 5).ToList ();
		foreach (var car in cm.EnemyCars) {
			car.tag = "enemyCar";
			car.AddComponent<Collider> ();
			car.AddComponent<Rigidbody> ();
			car.AddComponent<bl_MiniMapItem> ();
		}
		cm.EnemyCars [0].SetActive (true);
		made ["MinMap"].AddComponent<bl_MiniMap> ();
		Wire (Make ("UIManager", true).AddComponent<UIManager> (), "btn_map");
		Wire (Make ("Timer", true).AddComponent<Timer> (), "");

		// The intro camera is in front as the level opens; the main and the player's cameras are behind it.
		var intro = Wire (Make ("introCam", true).AddComponent<camControl> (), "ThiefCar");
		intro.gameObject.AddComponent<Camera> ();
		intro.transform.position = new Vector3 (0, 3, -10);
		intro.mainCam.depth = cm.playerCam.depth = -1;
		intro.ThiefCar.AddComponent<RCCCarControllerV2> ();
		intro.cars = Many ("cars", 4);
		intro.thief = Many ("thief", 3);
		intro.thiefPic = Many ("thiefPic", 3);

		// The cut-scene camera is the player's camera; its target is not the intro camera's.
		made ["lerpCam"] = made ["playerCam"];
		made.Remove ("target");
		var cut = Wire (Make ("lerp_cam", true).AddComponent<lerp_cam> (), "");
		cut.initialPos.position = new Vector3 (0, 10, -20);
		cut.target.position = new Vector3 (0, 2, -5);
		cut.startPos.position = new Vector3 (0, 4, -8);

		var traffic = Make ("traffic", true);
		traffic.tag = "traffic";
		traffic.AddComponent<Collider> ();
		traffic.AddComponent<Rigidbody> ();
		traffic.AddComponent<traficTireRotation> ();
	}
}

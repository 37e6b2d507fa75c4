using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts and the engine keep static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts the example's game afresh, as a new run would, with the prefs given saved.
public abstract class Host {
	protected readonly StringWriter log = new StringWriter ();

	protected Host () {
		Console.SetOut (log);
		UIManager.isNext = UIManager.isStaring = UIManager.isAccelrate = false;
		MainMenu.current_lvl = MainMenu.totalEnemy = 0;
		Game.Start ();
	}

	protected void Open (params (string key, int value)[] prefs) {
		foreach (var p in prefs)
			PlayerPrefs.SetInt (p.key, p.value);
		Engine.Frame ();
	}

	protected static void Do (params string[] lines) {
		foreach (var line in lines)
			Game.Run (line);
	}
}

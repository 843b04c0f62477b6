// The start: does the engine's part (loads the splash screen, then level1, and steps frames) and plays
// as a player would: hovers a free cell, clicks to build, clicks the tower to select it, then lets
// the tower fire until the enemies are dead or have arrived.
using System.Collections.Generic;
using UnityEngine;

public static class Program {

	public static void Main() {
		Level.Splash();
		while (Application.loadedLevelName != "level1") Scene.Step(Level.Frame);
		GlobalAction game = Level.Level1();
		Scene.Step(Level.Frame);
		System.Console.WriteLine("Loaded " + Application.loadedLevelName + ", balance " + game.left.text);
		List<Enemy> enemies = new List<Enemy>(Object.FindObjectsOfType<Enemy>());
		Vector3 cell = new Vector3(0, 0, 0.3f);
		Level.Mouse(cell);
		Level.Run(0.5f);
		Level.Click();
		Scene.Step(Level.Frame);
		System.Console.WriteLine("Built " + GameObject.FindGameObjectsWithTag("Tower")[0].name + " at " + cell + ", balance " + game.left.text);
		Level.Click();
		System.Console.WriteLine("Selected " + game.rightName.text + ": " + game.right.text.Replace("\n", ", "));
		for (float t = 0; t < 30 && enemies.Exists(e => e && !Arrived(e)); t += 1) {
			Level.Run(1);
			foreach (Enemy e in enemies.ToArray()) {
				if (e) {
					System.Console.WriteLine(e.name + " health " + e.health + " at " + e.transform.position);
				} else {
					System.Console.WriteLine(e.name + " killed, balance " + game.left.text);
					enemies.Remove(e);
				}
			}
		}
		System.Console.WriteLine(enemies.Count == 0 ? "All enemies killed" : enemies.Count + " enemies arrived");
	}

	static bool Arrived(Enemy e) {
		Vector3 p = e.transform.position;
		return Vector3.Distance(new Vector3(p.x, 0, p.z), Level.Goal) < 0.1f;
	}
}

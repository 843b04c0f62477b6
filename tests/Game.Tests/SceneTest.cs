using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state and the game's statics are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, as a newly loaded level does.
public abstract class SceneTest {

	protected SceneTest() {
		Scene.Clear();
		GlobalAction.Play();
		Economy.enable = true;
		Economy.money = 0;
		foreach (System.Type t in new[] { typeof(gun1), typeof(gun3), typeof(shot1) })
			((ArrayList)t.GetField("TempList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
	}

	protected static void Near(float expected, float actual, float within = 0.02f) {
		Assert.InRange(actual, expected - within, expected + within);
	}

	// A weapon prefab: a small trigger on the layer that rays pass through.
	protected static GameObject Prefab<T>(string name, out T component, bool glow = false) where T : Component {
		GameObject go = Level.Box(name, Vector3.zero, new Vector3(0.05f, 0.05f, 0.05f), 2);
		go.collider.isTrigger = true;
		if (glow) Level.Child("Glow", go);
		Scene.Prefab(go);
		component = go.AddComponent<T>();
		return go;
	}

	// As a player builds: hover the cell, then click it.
	protected static void Build(Vector3 cell) {
		Level.Mouse(cell);
		Scene.Step(Level.Frame);
		Level.Click();
	}

	// Places a copy of the level's tower (the board's Build preset) without going through a click.
	protected static GameObject PlaceTower(GlobalAction game, Vector3 position) {
		return (GameObject)Object.Instantiate(game.Build, position, Quaternion.identity);
	}
}

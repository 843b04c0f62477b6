using UnityEngine;
using Xunit;

// Towers firing, the seven weapons, explosions and fades.
public class WeaponTests : SceneTest {

	static GameObject Bullet() {
		return Level.TowerPrefab("Tower", 5, 1, null).GetComponent<Tower>().weapon;
	}

	static GameObject TowerBox() {
		GameObject tower = Level.Box("Tower", Vector3.zero, new Vector3(0.1f, 0.2f, 0.1f), 0);
		tower.tag = "Tower";
		return tower;
	}

	static Color Tint(Component c) {
		return c.transform.GetChild(0).renderer.material.GetColor("_TintColor");
	}

	[Fact]
	public void ATowerFiresEveryReloadAtTheNearestEnemyCentreInRange() {
		new GameObject("Conteiner").AddComponent<Conteiner>();
		Object.Instantiate(Level.TowerPrefab("Tower", 5, 1, null));
		Enemy near = Level.Walker(new Vector3(0.6f, 0, 0));
		Enemy far = Level.Walker(new Vector3(0, 0, -0.8f));
		Scene.Step(Level.Frame);
		gun1 bullet = Assert.Single(Object.FindObjectsOfType<gun1>());
		Assert.Equal(0, bullet.transform.position.magnitude);
		Near(0, Vector3.Distance(bullet.to.normalized, near.GetCenter().normalized), 0.001f);
		Assert.Single(Object.FindObjectsOfType<shot1>());
		Level.Run(0.8f);
		Assert.Equal(1, near.health);
		Assert.Equal(3, far.health);
	}

	[Fact]
	public void ABulletPassesATowerDamagesExplodesAndGoesBackToItsPool() {
		GameObject container = new GameObject("Conteiner");
		container.AddComponent<Conteiner>();
		TowerBox();
		Enemy enemy = Level.Walker(new Vector3(0.5f, 0, 0));
		GameObject prefab = Bullet();
		gun1 bullet = prefab.GetComponent<gun1>().Create(prefab).GetComponent<gun1>();
		bullet.setTo(new Vector3(1, 0, 0));
		bullet.Restart();
		Scene.Step(Level.Frame);
		Assert.True(bullet.gameObject.activeSelf);
		shot1 flash = Assert.Single(Object.FindObjectsOfType<shot1>());
		Color hot = Tint(flash);
		Level.Run(0.15f);
		Assert.Equal(2, enemy.health);
		Assert.False(bullet.gameObject.activeSelf);
		Assert.Same(container.transform, bullet.transform.parent);
		Assert.Single(Object.FindObjectsOfType<ExplEffect>());
		Assert.NotEqual(hot, Tint(flash));
		Level.Run(0.1f);
		Assert.False(flash.gameObject.activeSelf);
	}

	[Fact]
	public void SpentBulletsAndFlashesComeOutOfTheirPoolsReset() {
		new GameObject("Conteiner").AddComponent<Conteiner>();
		GameObject prefab = Bullet();
		prefab.GetComponent<gun1>().live = 0.1f;
		gun1 bullet = prefab.GetComponent<gun1>().Create(prefab).GetComponent<gun1>();
		bullet.Restart();
		shot1 flash = Assert.Single(Object.FindObjectsOfType<shot1>());
		Level.Run(0.3f);
		Assert.False(bullet.gameObject.activeSelf);
		Assert.False(flash.gameObject.activeSelf);
		GameObject again = prefab.GetComponent<gun1>().Create(prefab);
		again.GetComponent<gun1>().Restart();
		Assert.Same(bullet.gameObject, again);
		Assert.Null(again.transform.parent);
		Assert.Same(flash, Assert.Single(Object.FindObjectsOfType<shot1>()));
		Scene.Step(Level.Frame);
		Assert.True(again.activeSelf);
		Assert.True(flash.gameObject.activeSelf);
	}

	[Fact]
	public void ASplashShellHitsFullAtTheCentreFallingToNoneAtRange() {
		GameObject prefab = Prefab("Shell", out gun2 shell);
		shell.speed = 0;
		shell.explosion = Level.Explosion();
		Enemy[] enemies = { Level.Walker(Vector3.zero), Level.Walker(new Vector3(0.3f, 0, 0)), Level.Walker(new Vector3(0.59f, 0, 0)), Level.Walker(new Vector3(0.7f, 0, 0)) };
		GameObject fired = (GameObject)Object.Instantiate(prefab);
		Scene.Step(Level.Frame);
		Near(2, enemies[0].health, 0.001f);
		Near(2.5f, enemies[1].health, 0.001f);
		Near(3, enemies[2].health, 0.02f);
		Assert.Equal(3, enemies[3].health);
		Assert.True(fired == null);
		Assert.Single(Object.FindObjectsOfType<ExplEffect>());
	}

	[Fact]
	public void ABeamStretchesToTheFirstEnemyDamagesItOnceFadesAndGoesBack() {
		new GameObject("Conteiner").AddComponent<Conteiner>();
		GameObject prefab = Prefab("Beam", out gun3 beam, true);
		beam.mat = new Material((Shader)null);
		Enemy first = Level.Walker(new Vector3(0.5f, 0, 0));
		Enemy behind = Level.Walker(new Vector3(1, 0, 0));
		GameObject fired = beam.Create(prefab);
		fired.transform.position = new Vector3(0, 0.05f, 0);
		fired.GetComponent<gun3>().setTo(new Vector3(1, 0, 0));
		Scene.Step(Level.Frame);
		Near(5.1f, fired.transform.localScale.z, 0.01f);
		Level.Run(0.1f);
		Assert.Equal(2, first.health);
		Assert.Equal(3, behind.health);
		Assert.InRange(fired.GetComponent<gun3>().mat.GetColor("_TintColor").a, 0.2f, 0.6f);
		Level.Run(0.25f);
		Assert.False(fired.activeSelf);
	}

	[Fact]
	public void AMissileGrowsAtTheTowerThenSteersToTheNearestEnemyAndExplodes() {
		GameObject tower = TowerBox();
		GameObject prefab = Prefab("Missile", out gun4 missile);
		missile.explosion = Level.Explosion();
		missile.rotateSpeed = 8;
		Enemy enemy = Level.Walker(new Vector3(0, 0, 1));
		gun4 fired = ((GameObject)Object.Instantiate(prefab)).GetComponent<gun4>();
		fired.setTo(new Vector3(1, 0, 0));
		fired.StartObject(tower);
		Level.Run(0.25f);
		Near(0.5f, fired.transform.localScale.x, 0.05f);
		tower.transform.position = new Vector3(0.1f, 0, 0);
		Scene.Step(Level.Frame);
		Assert.Equal(0.1f, fired.transform.position.x);
		for (int i = 0; i < 200 && fired; i++) Scene.Step(Level.Frame);
		Assert.Equal(2, enemy.health);
		Assert.True(fired == null);
		Assert.Single(Object.FindObjectsOfType<ExplEffect>());
	}

	[Fact]
	public void PulsesSlowWalkersInRangeWithoutStackingAndTheSpeedComesBack() {
		PathEnemy near = Level.Walker(new Vector3(0.4f, 0, 0)).GetComponent<PathEnemy>();
		PathEnemy far = Level.Walker(new Vector3(1.5f, 0, 0)).GetComponent<PathEnemy>();
		new GameObject("Pulse").AddComponent<SlowPulse>().Slow = 0.5f;
		Level.Run(0.5f);
		Near(0.15f, near.speed, 0.001f);
		Assert.Equal(0.3f, far.speed);
		new GameObject("Pulse").AddComponent<SlowPulse>().Slow = 0.5f;
		Level.Run(0.6f);
		Near(0.15f, near.speed, 0.001f);
		Level.Run(2);
		Near(0.3f, near.speed, 0.001f);
		Assert.Null(near.GetComponent<SlowEffect>());
	}

	[Fact]
	public void AChainArcHopsToTheNearestUnhitEnemiesUpToLenDamagingEach() {
		Enemy[] chain = new Enemy[5];
		for (int i = 0; i < chain.Length; i++) chain[i] = Level.Walker(new Vector3(0.5f + i * 0.3f, 0, 0));
		GameObject prefab = new GameObject("Arc");
		Level.Child("Capsule", prefab);
		Scene.Prefab(prefab).AddComponent<ChainArc>();
		ChainArc arc = ((GameObject)Object.Instantiate(prefab)).GetComponent<ChainArc>();
		arc.transform.position = new Vector3(0, 0, 0.5f);
		arc.setTo(chain[0].GetCenter() - arc.transform.position);
		arc.setRange(0.35f);
		Level.Run(0.3f);
		Assert.Equal(new float[] { 2, 2, 2, 2, 3 }, System.Array.ConvertAll(chain, e => e.health));
	}

	[Fact]
	public void ABlastHitsEveryEnemyInRangeOnceHalfAtTheEdgeAndSizesItsExplosion() {
		GameObject prefab = new GameObject("Blast");
		GameObject expl = new GameObject("Expl");
		expl.transform.parent = prefab.transform;
		Scene.Prefab(prefab).AddComponent<BlastWeapon>().Expl = expl.AddComponent<ExplEffect>();
		Enemy[] enemies = { Level.Walker(Vector3.zero), Level.Walker(new Vector3(0.5f, 0, 0)), Level.Walker(new Vector3(0.6f, 0, 0)) };
		BlastWeapon blast = ((GameObject)Object.Instantiate(prefab)).GetComponent<BlastWeapon>();
		blast.setRange(0.5f);
		Assert.Same(blast.transform, blast.Expl.transform.parent);
		Assert.Equal(100, blast.Expl.PlaneSize);
		Level.Run(0.1f);
		Near(2, enemies[0].health, 0.001f);
		Near(2.5f, enemies[1].health, 0.001f);
		Assert.Equal(3, enemies[2].health);
	}

	[Fact]
	public void ExplosionLayersAnimateAndEndThenItEndsAfterItsSound() {
		GameObject explosion = (GameObject)Object.Instantiate(Level.Explosion(), new Vector3(1, 0, 0), Quaternion.identity);
		Scene.Step(Level.Frame);
		Assert.Equal(5, explosion.transform.childCount);
		FireBallA ball = Assert.Single(Object.FindObjectsOfType<FireBallA>());
		Scene.Step(Level.Frame);
		float size = ball.transform.localScale.x;
		Level.Run(0.2f);
		Assert.NotNull(ball.renderer.material.mainTexture);
		Assert.True(ball.transform.localScale.x > size);
		Level.Run(0.4f);
		Assert.Equal(0, explosion.transform.childCount);
		Assert.True(explosion != null);
		Level.Run(0.3f);
		Assert.True(explosion == null);
	}

	[Fact]
	public void AShadowFadesOutThenHidesAndShot4EndsAfterLive() {
		GameObject prefab = new GameObject("Shadow");
		Level.Child("Glow", prefab).SetActive(false);
		shadowon template = Scene.Prefab(prefab).AddComponent<shadowon>();
		template.obj = prefab.transform.GetChild(0).gameObject;
		template.duration = 0.5f;
		shadowon shadow = ((GameObject)Object.Instantiate(prefab)).GetComponent<shadowon>();
		Assert.True(shadow.obj.activeSelf);
		Level.Run(1);
		Near(0.5f, shadow.obj.renderer.material.color.a, 0.03f);
		Level.Run(1.1f);
		Assert.False(shadow.obj.activeSelf);
		shot4 shot = new GameObject("Shot4").AddComponent<shot4>();
		Level.Run(0.4f);
		Assert.True(shot != null);
		Level.Run(0.2f);
		Assert.True(shot == null);
	}
}

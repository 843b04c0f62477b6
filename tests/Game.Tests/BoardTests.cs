using System.IO;
using UnityEngine;
using Xunit;

// The splash, the board, the panel and keys, the enemies' paths and lives.
public class BoardTests : SceneTest {

	static readonly Vector3 Free = new Vector3(0.3f, 0, 0.3f);

	[Fact]
	public void SplashFadesInHoldsFadesOutThenLoadsLevel1() {
		pelrovia splash = Level.Splash();
		Material tint = splash.renderer.material;
		Level.Run(0.5f);
		Near(0.75f, tint.GetColor("_TintColor").a, 0.05f);
		Level.Run(0.5f);
		Near(1, tint.GetColor("_TintColor").a, 0.05f);
		Level.Run(0.8f);
		Near(0.3f, tint.GetColor("_TintColor").a, 0.05f);
		Assert.Equal("", Application.loadedLevelName);
		Level.Run(0.25f);
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.True(splash == null);
	}

	[Fact]
	public void HoverHighlightsTheSnappedCellAndAClickBuildsAndPays() {
		GlobalAction game = Level.Level1();
		Level.Mouse(new Vector3(0.32f, 0, 0.28f));
		Level.Run(0.1f);
		Cell cell = Assert.Single(Object.FindObjectsOfType<Cell>());
		Near(0.3f, cell.transform.position.x, 0.001f);
		Near(0.3f, cell.transform.position.z, 0.001f);
		Assert.InRange(cell.transform.GetChild(0).renderer.material.GetColor("_TintColor").a, 0.1f, 0.9f);
		Level.Click();
		GameObject tower = Assert.Single(GameObject.FindGameObjectsWithTag("Tower"));
		Near(0.3f, tower.transform.position.x, 0.001f);
		Near(0.3f, tower.transform.position.z, 0.001f);
		Assert.Equal(15, Economy.money);
		Assert.Null(game.Build);
		Level.Mouse(new Vector3(-1.5f, 0, 0));
		Level.Run(0.5f);
		Assert.Empty(Object.FindObjectsOfType<Cell>());
	}

	[Fact]
	public void NothingIsBuiltOrTakenWithoutMoneyOrOnACellThatClosesThePath() {
		GlobalAction game = Level.Level1();
		game.Build.GetComponent<Tower>().weapon = null;
		Scene.Step(Level.Frame);
		for (int z = -10; z <= 9; z++) PlaceTower(game, new Vector3(0, 0, z * 0.1f));
		Assert.True(PathGrid.TestLock(new Vector3(0, 0, 1)));
		Assert.False(PathGrid.TestLock(new Vector3(0.5f, 0, 1)));
		Build(new Vector3(0, 0, 1));
		Assert.Equal(20, GameObject.FindGameObjectsWithTag("Tower").Length);
		Assert.Equal(20, Economy.money);
		Economy.money = 4;
		Build(new Vector3(0.5f, 0, 0.5f));
		Assert.Equal(20, GameObject.FindGameObjectsWithTag("Tower").Length);
		Assert.Equal(4, Economy.money);
	}

	[Fact]
	public void PanelShowsThePresetThenTheSelectedTowerAndClearsOnAClickAway() {
		GlobalAction game = Level.Level1();
		Scene.Step(Level.Frame);
		Assert.Equal("20", game.left.text);
		Assert.Equal("Tower", game.rightName.text);
		Build(Free);
		Assert.Equal("15", game.left.text);
		Assert.Equal("", game.rightName.text);
		Level.Click();
		Assert.Equal("Tower", game.rightName.text);
		Assert.Equal("Fires bullets, damage 1\nCost: 5", game.right.text);
		Assert.Equal(0, game.rightView.color.a);
		Build(new Vector3(-0.5f, 0, 0.5f));
		Assert.Null(game.SelBuild);
		Assert.Equal("", game.rightName.text);
	}

	[Fact]
	public void DestroyKeyShowsWhileATowerIsSelectedAndRemovesIt() {
		Level.Level1();
		GameObject button = Level.DestroyKey.transform.GetChild(0).gameObject;
		Build(Free);
		Scene.Step(Level.Frame);
		Assert.False(button.activeSelf);
		Level.Click();
		Assert.True(button.activeSelf);
		Level.Click(Level.DestroyKey);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Tower"));
		Scene.Step(Level.Frame);
		Assert.False(button.activeSelf);
	}

	[Fact]
	public void UpgradeKeyShowsWhenAffordableAndPutsTheNextLevelInPlaceSelected() {
		GlobalAction game = Level.Level1();
		GameObject button = Level.UpgradeKey.transform.GetChild(0).gameObject;
		Build(Free);
		Level.Click();
		Economy.money = 7;
		Scene.Step(Level.Frame);
		Assert.False(button.activeSelf);
		Economy.money = 15;
		Scene.Step(Level.Frame);
		Assert.True(button.activeSelf);
		Level.Click(Level.UpgradeKey);
		GameObject tower = Assert.Single(GameObject.FindGameObjectsWithTag("Tower"));
		Assert.Equal("Tower II", tower.GetComponent<Tower>().GetName());
		Near(0.3f, tower.transform.position.x, 0.001f);
		Assert.Equal(7, Economy.money);
		Assert.Same(tower, game.SelBuild);
		Scene.Step(Level.Frame);
		Assert.False(button.activeSelf);
	}

	[Fact]
	public void MenuPausesBackResumesAndASubMenuShowsOnlyItsPage() {
		Level.Level1();
		Level.Click(Level.MenuKey);
		Assert.True(Level.MainPage.activeSelf);
		Scene.Step(Level.Frame);
		Assert.Equal(0, GlobalAction.deltaTime());
		Assert.Equal(0, Time.deltaTime);
		Level.Click(Level.OptionsKey);
		Assert.True(Level.OptionsPage.activeSelf);
		Assert.False(Level.MainPage.activeSelf);
		Level.Click(Level.OptionsBack);
		Assert.True(Level.MainPage.activeSelf);
		Assert.False(Level.OptionsPage.activeSelf);
		Level.Click(Level.BackKey);
		Assert.False(Level.MainPage.activeSelf);
		Scene.Step(Level.Frame);
		Assert.Equal(Level.Frame, GlobalAction.deltaTime());
	}

	[Fact]
	public void AClickOnARayActionKeyCallsItsClick() {
		Level.Level1();
		Level.Box("Sign", new Vector3(0.5f, 0.05f, 0.5f), new Vector3(0.1f, 0.1f, 0.1f), 0).AddComponent<RayActionKey>();
		StringWriter output = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(output);
		try {
			Build(new Vector3(0.5f, 0, 0.5f));
		} finally {
			System.Console.SetOut(console);
		}
		Assert.Equal("Base Action Click" + System.Environment.NewLine, output.ToString());
	}

	[Fact]
	public void AWalkerTakesTheShortestFreePathAroundATowerBuiltOnItsWayAndStopsAtTheGoal() {
		GlobalAction game = Level.Level1();
		game.Build.GetComponent<Tower>().weapon = null;
		PathEnemy walker = Object.FindObjectsOfType<PathEnemy>()[0];
		Level.Run(1);
		Assert.InRange(walker.transform.position.x, -0.8f, -0.6f);
		Near(0, walker.transform.position.z, 0.001f);
		for (int z = -10; z <= 5; z++) PlaceTower(game, new Vector3(0, 0, z * 0.1f));
		float top = 0;
		for (int i = 0; i < 700; i++) {
			Scene.Step(Level.Frame);
			Vector3 p = walker.transform.position;
			Assert.False(Mathf.Abs(p.x) < 0.05f && p.z < 0.55f);
			top = System.Math.Max(top, p.z);
		}
		Assert.InRange(top, 0.55f, 0.65f);
		Near(0, Vector3.Distance(walker.transform.position, Level.Goal), 0.05f);
	}

	[Fact]
	public void AFlyerTurnsFliesStraightToTheGoalAndStopsBlendingItsWalk() {
		Level.Level1();
		FlightEnemy flyer = Assert.Single(Object.FindObjectsOfType<FlightEnemy>());
		AnimationState walk = flyer.GetComponent<Animation>()["walk"];
		Level.Run(1);
		Assert.Equal(1, walk.weight);
		Level.Run(11);
		Vector3 p = flyer.transform.position;
		Near(0, Vector3.Distance(new Vector3(p.x, 0, p.z), Level.Goal), 0.05f);
		Near(0.3f, p.y, 0.001f);
		Assert.Equal(0, walk.weight);
	}

	[Fact]
	public void DamageKillsOncePaysTheBonusOnceAndAResendPartPassesItOn() {
		Enemy enemy = Level.Walker(Vector3.zero);
		GameObject part = new GameObject("Part");
		part.AddComponent<Resend>().resend = enemy;
		Weapon.getEnemy(part).damage(1);
		Assert.Equal(2, enemy.health);
		enemy.damage(2);
		enemy.damage(2);
		Assert.Equal(2, Economy.money);
		Scene.Step(Level.Frame);
		Assert.True(enemy == null);
	}

	[Fact]
	public void WithTheEconomyOffTowersAreFreeAndKillsPayNothing() {
		Level.Level1();
		Scene.Step(Level.Frame);
		Economy.enable = false;
		Economy.money = 0;
		Build(Free);
		Assert.Single(GameObject.FindGameObjectsWithTag("Tower"));
		Level.Walker(Vector3.zero).damage(5);
		Assert.Equal(0, Economy.money);
	}
}

// The host's part, not the game's: builds in code the scenes that the engine would load (the splash
// screen and level1), steps frames and moves the player's mouse.
using UnityEngine;

public static class Level {

	/// <summary>
	/// Seconds handed to Scene.Step for each frame. Run moves in steps of this size, so Run(0.5f)
	/// takes about 25 steps and Run(1) about 50.
	/// </summary>
	public const float Frame = 0.02f;
	/// <summary>
	/// PathGrid.Goal and Program's arrival test both use this point. The grid starts at (-1,0,-1)
	/// with cells of 0.1, so the point lands in column 20, row 10, which is cell 10*21+20 = 230 of
	/// the 21 by 21 grid.
	/// </summary>
	public static readonly Vector3 Goal = new Vector3(1, 0, 0);

	/// <summary>
	/// Level1 and Keys fill these fields. Click(GameObject) projects through Gui, so Level1 must
	/// run before any key is clicked.
	/// </summary>
	public static GlobalAction Game;
	public static Camera Gui;
	public static GameObject MenuKey, DestroyKey, UpgradeKey, MainPage, BackKey, OptionsKey, OptionsPage, OptionsBack;

	// The splash scene: pelrovia tints its renderer, then loads "level1".
	public static pelrovia Splash() {
		// The Renderer is added first because AddComponent sends Awake to each component as it is
		// added. That way the Renderer is already present when pelrovia wakes.
		GameObject splash = new GameObject("Splash");
		splash.AddComponent<Renderer>();
		return splash.AddComponent<pelrovia>();
	}

	// Board and path grid from -1 to 1 under the main camera; panel and keys beside it, under the
	// GUI camera, where the main camera's ray meets nothing (the ground lies left of it). Bullets
	// (layer 2, "Ignore Raycast") pass through the board and cells (layer 10).
	public static GlobalAction Level1() {
		// View puts each camera 10 above its point, looking down. This tag is how Camera.main
		// finds the camera, and Mouse falls back to Camera.main.
		View("Main Camera", Vector3.zero).tag = "MainCamera";
		// At x = 100, a view 4 wide spans x 98 to 102, which takes in the texts and keys at x =
		// 101.6.
		Gui = View("GUI Camera", new Vector3(100, 0, 0));
		Gui.depth = 1;
		// At 2.1 wide, the board spans -1.05 to 1.05, which is half a cell past the outer cell
		// centres at -1 and 1.
		GameObject board = Box("Board", Vector3.zero, new Vector3(2.1f, 0.01f, 2.1f), 10);
		// Moving the centre down by half of the 0.01 height puts the board's top face at y = 0.
		board.collider.center = new Vector3(0, -0.005f, 0);
		Box("Ground", new Vector3(-1, -0.02f, 0), new Vector3(4.3f, 0.01f, 6), 10);
		new GameObject("Conteiner").AddComponent<Conteiner>();
		PathGrid grid = new GameObject("PathGrid").AddComponent<PathGrid>();
		// Placing the grid here puts the centre of cell (0,0) at the board's corner. From, at
		// (-1,0,0), is then column 0, row 10, which is index 210.
		grid.transform.position = new Vector3(-1, 0, -1);
		grid.From = new Vector3(-1, 0, 0);
		grid.Goal = Goal;
		Physics.IgnoreLayerCollision(2, 10);
		Game = new GameObject("Game").AddComponent<GlobalAction>();
		Game.CellsPlane = board;
		Game.Cell = CellPrefab();
		// The upgrade is built first so it can be passed in as NextLevel. The first tower costs 5
		// and deals 1; the upgrade costs 8 and deals 2.
		Game.Build = TowerPrefab("Tower", 5, 1, TowerPrefab("Tower II", 8, 2, null));
		Game.StartBalance = 20;
		Game.left = Text("Balance", 1.3f);
		Game.rightName = Text("Name", 1.1f);
		Game.right = Text("Info", 0.9f);
		Game.rightView = new Material((Shader)null);
		// Keys hands Game to KeyDestroy and KeyUpgrade, so it must run after Game exists.
		Keys();
		Walker(new Vector3(-1, 0, 0));
		Walker(new Vector3(-1, 0, -0.3f));
		Flyer(new Vector3(-1, 0.3f, 0.8f));
		return Game;
	}

	/// <summary>
	/// Example with the main camera at (0,10,0): the world point (0,0,0.3) becomes (0,0.3,10) in
	/// camera space. Its screen point is ((0/2+1)*400, (0.3/1.5+1)*300) = (400, 360).
	/// </summary>
	public static void Mouse(Vector3 world, Camera camera = null) {
		// A null or destroyed camera tests false, so Camera.main is used instead.
		Input.mousePosition = (camera ? camera : Camera.main).WorldToScreenPoint(world);
	}

	public static void Click() {
		// The flag is set before the step so the press falls inside that one frame.
		Input.mouseButtonDown = true;
		Scene.Step(Frame);
	}

	public static void Click(GameObject key) {
		// Keys sit at x = 101.6, outside the main camera's view, so the point has to be projected
		// through Gui.
		Mouse(key.transform.position, Gui);
		Click();
	}

	public static void Run(float seconds) {
		for (float t = 0; t < seconds; t += Frame) Scene.Step(Frame);
	}

	public static Enemy Walker(Vector3 position) {
		Enemy en = NewEnemy("Walker", position);
		en.gameObject.AddComponent<PathEnemy>();
		return en;
	}

	public static Enemy Flyer(Vector3 position) {
		Enemy en = NewEnemy("Flyer", position);
		en.gameObject.AddComponent<Animation>();
		en.gameObject.AddComponent<FlightEnemy>();
		return en;
	}

	static Enemy NewEnemy(string name, Vector3 position) {
		// A box 0.08 by 0.1 by 0.08 on layer 8. Raising its centre by half its height puts the
		// box's bottom at the given y.
		GameObject e = Box(name, position, new Vector3(0.08f, 0.1f, 0.08f), 8);
		e.collider.center = new Vector3(0, 0.05f, 0);
		// Tower.nearest finds its targets through this tag.
		e.tag = "Enemy";
		Enemy en = e.AddComponent<Enemy>();
		// Economy.add pays this once health, 3 by default, reaches zero. With damage-1 bullets
		// that happens on the third hit.
		en.bonus = 2;
		return en;
	}

	public static GameObject Box(string name, Vector3 position, Vector3 size, int layer) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.layer = layer;
		go.AddComponent<Collider>().size = size;
		return go;
	}

	public static GameObject Child(string name, GameObject parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.AddComponent<Renderer>();
		return go;
	}

	static Camera View(string name, Vector3 at) {
		Camera c = new GameObject(name).AddComponent<Camera>();
		// The camera sits 10 up, turned 90 degrees about x so that forward points straight down.
		// With orthographicSize 1.5 on an 800 by 600 screen, it sees 3 units of z and 4 of x.
		c.transform.position = at + new Vector3(0, 10, 0);
		c.transform.rotation = Quaternion.AngleAxis(90, new Vector3(1, 0, 0));
		c.orthographicSize = 1.5f;
		return c;
	}

	static GameObject CellPrefab() {
		GameObject cell = Box("Cell", Vector3.zero, new Vector3(0.1f, 0.01f, 0.1f), 10);
		cell.AddComponent<Cell>();
		Child("Glow", cell);
		return Scene.Prefab(cell);
	}

	public static GameObject TowerPrefab(string name, double cost, float damage, GameObject next) {
		GameObject t = Box(name, Vector3.zero, new Vector3(0.1f, 0.2f, 0.1f), 0);
		// Raising the centre by 0.1 makes the 0.2-tall tower stand on y = 0. The Tower tag makes
		// PathGrid count each active tower as a wall.
		t.collider.center = new Vector3(0, 0.1f, 0);
		t.tag = "Tower";
		Tower tower = t.AddComponent<Tower>();
		tower.Name = name;
		// GetInfo adds the cost to this text, giving for example "Fires bullets, damage 1\nCost:
		// 5".
		tower.Info = "Fires bullets, damage " + damage;
		tower.cost = cost;
		tower.NextLevel = next;
		tower.Reload = 0.5f;
		tower.weapon = Bullet(damage);
		return Scene.Prefab(t);
	}

	static GameObject Bullet(float damage) {
		GameObject b = Box("Bullet", Vector3.zero, new Vector3(0.05f, 0.05f, 0.05f), 2);
		// Physics.Touch only reports pairs in which at least one collider is a trigger. Layer 2
		// also keeps bullets out of Raycast's default mask (~4).
		b.collider.isTrigger = true;
		gun1 g = b.AddComponent<gun1>();
		g.damage = damage;
		g.speed = 5;
		g.explosion = Explosion();
		GameObject flash = new GameObject("Flash");
		flash.AddComponent<shot1>().Live = 0.2f;
		Child("Glow", flash);
		g.shot = Scene.Prefab(flash);
		return Scene.Prefab(b);
	}

	// Every layer, and a sound that outlasts them.
	public static GameObject Explosion() {
		GameObject ring = new GameObject("Ring");
		Child("Glow", ring);
		GameObject plane = new GameObject("Plane");
		plane.AddComponent<Renderer>();
		GameObject e = new GameObject("Explosion");
		ExplEffect x = e.AddComponent<ExplEffect>();
		// One chained assignment switches on all five effect layers.
		x.FireBallA = x.FireBallB = x.FireShadowA = x.Wind = x.RingWave = true;
		x.Plane = Scene.Prefab(plane);
		x.RingWaveModel = Scene.Prefab(ring);
		x.Duration = 0.5;
		x.Size = 0.1;
		e.AddComponent<AudioSource>().clip = new AudioClip { length = 0.8f };
		return Scene.Prefab(e);
	}

	static TextMesh Text(string name, float z) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(101.6f, 0, z);
		go.AddComponent<Renderer>();
		return go.AddComponent<TextMesh>();
	}

	static GameObject Key(string name, float z, GameObject parent) {
		// Each key is 0.6 by 0.15 on layer 0, which the default raycast mask includes. Keys are
		// told apart only by their z.
		GameObject key = Box(name, new Vector3(101.6f, 0, z), new Vector3(0.6f, 0.01f, 0.15f), 0);
		// Keys with no parent page are always shown.
		if (parent) key.transform.parent = parent.transform;
		return key;
	}

	static GameObject Page(string name, GameObject pages) {
		GameObject page = new GameObject(name);
		page.transform.parent = pages.transform;
		// Pages start inactive, so the keys under them are not activeInHierarchy until their page
		// is turned on.
		page.SetActive(false);
		return page;
	}

	// Menu opens the main page (back, options); Destroy and Upgrade show their buttons as they apply.
	static void Keys() {
		// Both pages share this parent, and each SubMenu gets it as Menu.
		GameObject pages = new GameObject("Pages");
		MainPage = Page("Main", pages);
		OptionsPage = Page("Options", pages);
		BackKey = Key("Back", -0.5f, MainPage);
		OptionsKey = Key("OptionsKey", -0.8f, MainPage);
		// OptionsBack sits at Back's z of -0.5, but on the other page.
		OptionsBack = Key("OptionsBack", -0.5f, OptionsPage);
		MenuKey = Key("Menu", 0.5f, null);
		MenuKey.AddComponent<KeyMenu>().ActionMenu = MainPage.transform;
		BackKey.AddComponent<KeyBack>().ActionMenu = MainPage.transform;
		SubMenu options = OptionsKey.AddComponent<SubMenu>();
		options.Menu = pages.transform;
		options.ActionMenu = OptionsPage.transform;
		SubMenu back = OptionsBack.AddComponent<SubMenu>();
		back.Menu = pages.transform;
		back.ActionMenu = MainPage.transform;
		DestroyKey = Key("Destroy", 0.2f, null);
		DestroyKey.AddComponent<KeyDestroy>().GB = Game;
		Child("Button", DestroyKey);
		UpgradeKey = Key("Upgrade", -0.1f, null);
		UpgradeKey.AddComponent<KeyUpgrade>().GB = Game;
		Child("Button", UpgradeKey);
	}
}

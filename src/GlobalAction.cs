/*
 * Per-frame input hub. It raycasts the mouse with Tower colliders disabled and keeps a single cell
 * marker on the CellsPlane hit, snapped to a 0.1 grid. On left click it builds the pending Build
 * prefab, selects the tower under the marker and forwards the click to any RayActionKey hit. It
 * also writes money and the shown tower's details to the panel. Static Pause, Play and deltaTime
 * share one pause flag.
 */
using UnityEngine;

public class GlobalAction : MonoBehaviour {

	public GameObject CellsPlane;
	public GameObject Cell;

	public TextMesh left;
	public TextMesh rightName;
	public TextMesh right;
	public Material rightView;

	public double StartBalance = 10;

	public GameObject Build; //преднастроенный вызов сборки объекта
	
	public GameObject SelBuild; //выбранный объект к действию на нем
	private GameObject tSelBuild;
	private GameObject scell;
	
	private GameObject info;

	private RaycastHit hit;
	private bool casted;

	private static bool pause;
	
	private void Start () {
		Economy.money = StartBalance;
	}
	
	private void Update () {

		//select object at the screen
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		//disable colliders
		GameObject[] go = GameObject.FindGameObjectsWithTag("Tower");
		hit = new RaycastHit();
		// Towers are left out of this ray so the marker keeps following the plane underneath built
		// towers.
		foreach(GameObject o in go) if(o.collider!=null) o.collider.enabled = false;
		casted = Physics.Raycast(ray, out hit);
		foreach(GameObject o in go) if(o.collider!=null) o.collider.enabled = true;
		//end disable colliders

		CellsSelect();
		
		tSelBuild = null;
				
		//if build cell
		
		if(scell!=null) {
			//get tower
			RaycastHit ch = new RaycastHit();
			// The downward ray from above the marker hits a tower built there, otherwise the
			// marker itself, which is what BuildTower requires.
			ray = new Ray(scell.transform.position+Vector3.up, Vector3.down);
			if(Physics.Raycast(ray, out ch)) if(ch.transform!=null) if(ch.transform.tag=="Tower") {
				tSelBuild = ch.transform.gameObject;
			}
			if(Input.GetMouseButtonDown(0))  if(Build!=null) if(ch.transform.gameObject==scell) BuildTower();
		}
		// A click away from any tower clears the selection, since tSelBuild was reset to null
		// above.
		if(Input.GetMouseButtonDown(0)) SelBuild = tSelBuild;
		if(Input.GetMouseButtonDown(0)) KeyAction();
		if(left!=null) left.text = Economy.money.ToString();
		InfoPanel();
	}

	/// <summary>
	/// The lock test comes before paying, so a position rejected by PathGrid.TestLock costs nothing.
	/// </summary>
	private void BuildTower() {
		if(Build==null) return;
		Tower Bt = Build.GetComponent<Tower>();
		if(Bt==null) return;
		if(!Economy.costTest(Bt.cost)) return;
		Vector3 pos = scell.transform.position;
		// This uses the same snapping as CellsSelect: x 1.24 gives floor(12.9)/10 = 1.2, and x
		// 1.25 gives 1.3.
		pos.x = Mathf.Floor(pos.x*10+0.5f)/10f;
		pos.z = Mathf.Floor(pos.z*10+0.5f)/10f;
		if(PathGrid.TestLock(pos)) return;
		Economy.buy(Bt.cost);
		GameObject t = (GameObject)Instantiate(Build);
		// Clearing Build makes each menu pick place one tower.
		Build = null;
		t.transform.position = pos;
		if(t.collider==null) return;
	}
		
	private void CellsSelect() {
		if(Cell==null) return;
		//reset build
		Cell c;
		// This runs before the early returns below, so a new Build reaches the marker even while
		// the mouse stays on one cell.
		if(scell!=null) {
			c = scell.GetComponent<Cell>();
			c.Build = Build;
		}
		if(casted) {
			if(hit.transform.gameObject==scell) return;
			if(hit.transform.gameObject==CellsPlane) {
				Vector3 pos=hit.point;
				pos.x = Mathf.Floor(pos.x*10+0.5f)/10f;
				pos.z = Mathf.Floor(pos.z*10+0.5f)/10f;
				// Lifts the marker slightly above the plane surface.
				pos.y += 0.0001f;
				if(scell==null) scell = (GameObject)Instantiate(Cell);
				c = scell.GetComponent<Cell>();
				c.GB = this;
				scell.transform.position = pos;
				c.Build = Build;
			} else {
				// The dropped marker fades out and destroys itself in Cell.Update once IsCell is
				// false for it.
				scell = null;
			}
		}
	}

	public bool IsCell(GameObject obj) {
		return scell==obj;
	}

	//on key push
	private void KeyAction() {
		if(casted) {
			if(hit.transform.gameObject==null) return;
			RayActionKey obj = hit.transform.GetComponent<RayActionKey>();
			if(obj!=null) obj.Click();
		}
	}

	//update infopanel
	private void InfoPanel() {
		GameObject t = null;
		if(Build!=null) t = Build;
		if(SelBuild!=null) t = SelBuild;
		// The panel is refilled only when the shown object changes, with SelBuild winning over
		// Build.
		if(t!=info) {
			info = t;
			if(info!=null) {
				Tower obj = info.GetComponent<Tower>();
				if(obj!=null) {
					if(rightName!=null) {
						rightName.renderer.material.color =  Color.white;
						rightName.text = obj.GetName();
					}
					if(right!=null) {
						right.renderer.material.color =  new Color(0, 0, 0, 1);
						right.text = obj.GetInfo();
					}
					if(rightView!=null) {
						if(obj.GetViewTexture()==null) {
							rightView.color = new Color(0, 0, 0, 0);
						} else {
							rightView.color = Color.white;
						}
						rightView.mainTexture = obj.GetViewTexture();
					}
				}
			} else {
				if(rightView!=null) rightView.color = new Color(0, 0, 0, 0);
				if(rightName!=null) rightName.text = string.Empty;
				if(right!=null) right.text = string.Empty;
			}
		}
	}

	//pause game 
	public static void Pause() {
		Time.timeScale = 0;
		pause = true;
	}

	//continue game
	public static void Play() {
		Time.timeScale = 1;
		pause = false;
	}

	//get deltaTime
	public static float deltaTime() {
		if(pause) return 0;
		else return Time.deltaTime;
	}
}

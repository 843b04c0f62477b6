/*
 * Colours the optional text label at start, and on click shows ActionMenu, then calls
 * GlobalAction.Pause.
 */
using UnityEngine;

public class KeyMenu : MonoBehaviour
{
	public GlobalAction GlobalActionHandler;
	public TextMesh Text;
	public Color color;
	public Transform ActionMenu;
	private void Start()
	{
		if (Text != null)
			   {
			Text.renderer.material.color = color;
		}
	}
	
	private void Update()
	{
		
	}

	/// <summary>
	/// Unity only sends this when the object has a collider.
	/// </summary>
	void OnMouseDown ()
	{
				ActionMenu.gameObject.SetActive(true);

				GlobalAction.Pause();
	}
}

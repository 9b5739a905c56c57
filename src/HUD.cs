/*
 * Stretches a GUITexture into a bar across the full screen width and the top eighth of its height,
 * and remembers that rectangle so Restart can put it back.
 */
using UnityEngine;

public class Boundary
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;


}

public class HUD : MonoBehaviour 
{
	private GUITexture gui;
	private Rect defaultRect;
	private Vector2 guiTouchOffset;
	private Vector2 guiCenter;
	private Boundary guiBoundary = new Boundary();


	public Vector2 position { get; private set; }

	void Awake()
	{
		gui = GetComponent<GUITexture>();

		if (gui.texture == null)
		{
			Debug.LogError("HUD object requires a valid texture!");
			gameObject.active = false;
			return;
		}
		// Pixel insets count up from the bottom, so a screen height of 800 gives y 700 and height
		// 100.
		gui.pixelInset = new Rect(0, (Screen.height - Screen.height / 8), Screen.width, (Screen.height / 8));

		defaultRect = gui.pixelInset;
		defaultRect.x += transform.position.x * Screen.width;

		defaultRect.y += transform.position.y * Screen.height;

		transform.position = new Vector3(0,0,transform.position.z);
	}



	public void Restart()
	{
		gui.pixelInset = defaultRect;
		position = Vector2.zero;
	}

	// Update is called once per frame
	void Update () 
	{
	}
}

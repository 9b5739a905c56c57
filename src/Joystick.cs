using UnityEngine;

public class Joystick : MonoBehaviour 
{
	private GUITexture gui;
	private Rect defaultRect;
	private Vector2 guiTouchOffset;
	private Vector2 guiCenter;
	private Boundary guiBoundary = new Boundary();
	private int lastFingerId = -1;

	// Each axis from -1 to 1, right and up positive, 0 at rest.
	public Vector2 position { get; private set; }

	void Awake()
	{
		gui = GetComponent<GUITexture>();

		defaultRect = gui.pixelInset;
		defaultRect.x += transform.position.x * Screen.width;
		defaultRect.y += transform.position.y * Screen.height;
		transform.position = new Vector3(0,0,transform.position.z);

		// The knob's centre may go as far as the pad's edges: half the pad's size either way.
		guiTouchOffset = new Vector2(defaultRect.width / 2, defaultRect.height / 2);
		guiCenter = new Vector2(defaultRect.x + guiTouchOffset.x, defaultRect.y + guiTouchOffset.y);
		guiBoundary.min = new Vector2(defaultRect.x - guiTouchOffset.x, defaultRect.y - guiTouchOffset.y);
		guiBoundary.max = new Vector2(defaultRect.x + guiTouchOffset.x, defaultRect.y + guiTouchOffset.y);
	}

	public void Enable()
	{
		enabled = true;
		Restart();
	}

	public void Restart()
	{
		gui.pixelInset = defaultRect;
		position = Vector2.zero;
		lastFingerId = -1;
	}

	// Update is called once per frame
	void Update () 
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			// A touch that begins on the pad takes it until that finger lifts.
			if (lastFingerId == -1 && touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
			{
				lastFingerId = touch.fingerId;
			}
			if (touch.fingerId == lastFingerId)
			{
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					Restart();
				}
				else
				{
					Rect knob = gui.pixelInset;
					knob.x = Mathf.Clamp(touch.position.x - guiTouchOffset.x, guiBoundary.min.x, guiBoundary.max.x);
					knob.y = Mathf.Clamp(touch.position.y - guiTouchOffset.y, guiBoundary.min.y, guiBoundary.max.y);
					gui.pixelInset = knob;
					position = new Vector2((knob.x + guiTouchOffset.x - guiCenter.x) / guiTouchOffset.x,
					                       (knob.y + guiTouchOffset.y - guiCenter.y) / guiTouchOffset.y);
				}
			}
		}
	}
}

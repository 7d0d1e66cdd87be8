using UnityEngine;

/// <summary>
/// Runs in the editor too, so the static values below update outside play mode.
/// </summary>
[ExecuteInEditMode]
public class ScreenScale : MonoBehaviour {

	public static Vector2 SCREEN_BOUNDS = Vector2.zero;
	public static Vector2 SCREEN_LOC = Vector2.zero;
	public static Vector2 WORLD_MOUSE = Vector2.zero;
	public static int PIXEL_SCALE = 1;
	private float height;
	private float width;
	private float ratio;
	private float screenRatio;
	private float mouseMulti;
	public int vertSize = 256;

	/// <summary>
	/// Bounds are inclusive and z is ignored.
	/// </summary>
	public static bool ON_SCREEN(Vector3 pos) {
		if(pos.x < SCREEN_LOC.x - SCREEN_BOUNDS.x ||
			pos.x > SCREEN_LOC.x + SCREEN_BOUNDS.x ||
			pos.y < SCREEN_LOC.y - SCREEN_BOUNDS.y||
			pos.y > SCREEN_LOC.y + SCREEN_BOUNDS.y) {
				return false;
			}
			return true;
	}
	// Use this for initialization
	void Start () {
		fixScale();
	}
	
	// Update is called once per frame
	void Update () {
		PIXEL_SCALE = Screen.height / (2 * GOD.HALF_HEIGHT) + 1;
		if (PIXEL_SCALE < 1) {
			PIXEL_SCALE = 1;
		}
		// Scale is only recomputed when the resolution changes, so mouseMulti and SCREEN_BOUNDS
		// stay fixed between resizes.
		if (height != Screen.height || width != Screen.width) {
			fixScale();
		}

		WORLD_MOUSE = getWorldMouse();

		//update the x and y position of the center of the screen
		SCREEN_LOC.x = transform.position.x;
		SCREEN_LOC.y = transform.position.y;
	}

	/// <summary>
	/// With vertSize 256 and a 600 pixel tall screen: ratio 2.34375, screenRatio 3 / 2.34375 =
	/// 1.28, mouseMulti = 1 / 2.34375 / 128 / 1.28, about 0.0026 world units per screen pixel.
	/// vertSize / 2 is integer division.
	/// </summary>
	void fixScale() {
		//get the height of the screen
		height = Screen.height;
		width = Screen.width;

		//get the ratio between the height of screen to my desired height of the screen
		ratio = height / vertSize;

		//get the ceiling of the ratio
		screenRatio = Mathf.Ceil(ratio) / ratio;
		//shrink the screen so that it stays square
		transform.localScale = Vector3.one * screenRatio;

		//find the ratio between my pixels and the screen pixels
		mouseMulti = 1f / ratio;
		//get the ratio between my default screen size (256) to the mouse pixels
		mouseMulti /= vertSize / 2;
		//find the mouse position acting in world space
		//correct for the shrink of the screen
		mouseMulti /= screenRatio;


		// Half the screen in world units. Integer division drops half a pixel on odd sizes.
		SCREEN_BOUNDS.x = Screen.width / 2;
		SCREEN_BOUNDS.y = Screen.height / 2;
		SCREEN_BOUNDS *= mouseMulti;
	}

	Vector2 getWorldMouse() {
		Vector2 returnVector = new Vector2(0f, 0f);

		//get the position of the mouse
		Vector3 mouse = Input.mousePosition;
		//set it with 0,0 at the bottom left of the screen, not the center
		//then set 0,0 to the middle of the screen
		mouse.x -= Screen.width / 2;
		mouse.y -= Screen.height / 2;
		//apply multiplier to it
		mouse *= mouseMulti;
		//add in current position to put the center in the right spot
		mouse += transform.position;

		returnVector.x = mouse.x;
		returnVector.y = mouse.y;

		return returnVector;
	}
}

using UnityEngine; 
using UnityEngine.UI;

public class CanvasResizer : MonoBehaviour {
	
	private CanvasScaler scaler;
	// Use this for initialization
	void Start () {
		scaler = GetComponent<CanvasScaler> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame so the UI follows any change to the pixel scale.
		scaler.scaleFactor = ScreenScale.PIXEL_SCALE;
	}
}

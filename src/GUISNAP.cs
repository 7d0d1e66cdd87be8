using UnityEngine;

public class GUISNAP : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Pinned at -x, +y of SCREEN_BOUNDS from SCREEN_LOC and rounded to 1/128 units so the UI
        // stays pixel-aligned as the camera moves.
        Vector3 npos = transform.position;
        npos.x = -ScreenScale.SCREEN_BOUNDS.x + ScreenScale.SCREEN_LOC.x;
        npos.y = ScreenScale.SCREEN_BOUNDS.y + ScreenScale.SCREEN_LOC.y;
        npos.x = Mathf.Round(npos.x* GOD.HALF_HEIGHT) / GOD.HALF_HEIGHT;
        npos.y = Mathf.Round(npos.y * GOD.HALF_HEIGHT) / GOD.HALF_HEIGHT;
        transform.position = npos;
	}
}

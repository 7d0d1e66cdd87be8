/*
 * Moves the camera to the target each frame, clamped so the view stays inside the map, and adds a
 * horizontal sine shake. A single static instance, registered in Start, lets any script start a
 * shake through addScreenShake. Each call replaces any shake in progress rather than adding to it.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
    /* Follows given target, kept within the map bounds */
    public Transform target;
    private static CameraFollow instance;
    public float intensity;
    public float screenShake;
    public float fade;
    public float shakeSpeed;

    /// <summary>
    /// Writes through instance, which is set only in CameraFollow's Start.
    /// </summary>
    public static void addScreenShake(float intensity, float duration, float fade, float speed)
    {
        instance.intensity = intensity;
        instance.screenShake = duration;
        instance.fade = fade;
        instance.shakeSpeed = speed;
    }

    void Start()
    {
        instance = this;
        Vector3 start = transform.position;
        start.x = (float)GOD.START_X / GOD.TILES_PER_UNIT;
        start.y = (float)GOD.START_Y / GOD.TILES_PER_UNIT;
        transform.position = start;
    }

	// Update is called once per frame
	void Update () {
        Vector3 targ = target.position;
        // Map sizes convert from tiles to world units; for example, 64 tiles at 8 tiles per unit
        // gives 8 units.
        float xmin = 0, xmax = (float)GOD.MAP_X / GOD.TILES_PER_UNIT;
        float ymin = 0, ymax = (float)GOD.MAP_Y / GOD.TILES_PER_UNIT;
        float shift = 1.0f/(GOD.TILES_PER_UNIT*2);
        // The limits are inset by ScreenScale.SCREEN_BOUNDS on each side, then shifted down by
        // half a tile.
        xmin += ScreenScale.SCREEN_BOUNDS.x; ymin += ScreenScale.SCREEN_BOUNDS.y;
        xmax -= ScreenScale.SCREEN_BOUNDS.x; ymax -= ScreenScale.SCREEN_BOUNDS.y;
        xmin-=shift; ymin-=shift; xmax -= shift; ymax -= shift;
        int half = GOD.HALF_HEIGHT;
        // Limits are floored to steps of 1/HALF_HEIGHT. For example, 2.37 × 128 = 303.36, which
        // floors to 303, and 303 / 128 = 2.3671875.
        xmin = Mathf.Floor(xmin * half) / half; ymin = Mathf.Floor(ymin * half) / half;
        xmax = Mathf.Floor(xmax * half) / half; ymax = Mathf.Floor(ymax * half) / half;
        targ.x = (targ.x < xmin) ? xmin : targ.x; targ.x = (targ.x > xmax) ? xmax : targ.x;
        targ.y = (targ.y < ymin) ? ymin : targ.y; targ.y = (targ.y > ymax) ? ymax : targ.y;
        targ.z = transform.position.z;

        if (screenShake > 0)
        {
            screenShake -= Time.deltaTime;
            // Only x shakes. The sine phase follows the remaining shake time, while intensity
            // decays toward zero by lerping at fade per second.
            targ.x += Mathf.Sin(screenShake * shakeSpeed) * intensity;
            intensity = Mathf.Lerp(intensity, 0, fade * Time.deltaTime);
        }

        transform.position = targ;
	}
}

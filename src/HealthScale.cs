/*
 * Eases a bar's horizontal scale toward GOD.ps.healthScale() at a rate of 3 per second, whenever
 * GOD and its stats exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthScale : MonoBehaviour {

    private float scale;
    private RectTransform rect;
	// Use this for initialization
	void Start () {
        rect = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        
        if (GOD.INSTANCE == null) return;
        if (GOD.ps == null) return;
        float targ = GOD.ps.healthScale();
        if (scale != targ)
        {
            scale = Mathf.Lerp(scale, targ, Time.deltaTime * 3.0f);
            // For example, going from 1 toward 0.5 at 60 fps moves 5% of the gap each frame; once
            // within 0.02, the scale snaps to 0.5.
            if (Mathf.Abs(scale - targ) <= 0.02f) scale = targ;
            rect.localScale = new Vector3(scale, 1, 1);
        }
    }
}

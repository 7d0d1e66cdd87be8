/*
 * Sets a bar's horizontal scale to GOD.ps.expScale() whenever the value changes, with no easing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpScaleUI : MonoBehaviour {

    private float scale;
    private RectTransform rect;
	// Use this for initialization
	void Start () {
        rect = GetComponent<RectTransform>();
        // A start below zero differs from any zero expScale, so the bar is always set on the first
        // update.
        scale = -0.002f;
	}

    // Update is called once per frame
    void Update()
    {

        if (GOD.INSTANCE == null) return;
        if (GOD.ps == null) return;
        if (scale != GOD.ps.expScale())
        {
            scale = GOD.ps.expScale();
            rect.localScale = new Vector3(scale, 1, 1);
        }
    }
}

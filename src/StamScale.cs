using UnityEngine;

public class StamScale : MonoBehaviour {

	float scale;
	RectTransform rect;
	
	// Use this for initialization
	void Start () {
		rect = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		if(GOD.INSTANCE == null) return;
		if(GOD.ps == null) return;

		// localScale is only rewritten when stamScale() changes, and only the x axis scales.
		if(scale != GOD.ps.stamScale()) {
			scale = GOD.ps.stamScale();
			rect.localScale = new Vector3(scale, 1f, 1f);
		}
	}
}

/*
 * On a left click after a 0.5-second delay, loads the scene named in world. When resetStats is
 * set, it first resets the player stats and flags GOD to build a new map.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {

    float timer = 0.5f;
    public string world = "Overworld";
    public bool resetStats;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        timer -= Time.deltaTime;
        // The delay ignores clicks made as the scene opens.
        if (timer <= 0 && Input.GetMouseButtonDown(0))
        {
            if (resetStats)
            {
                if (GOD.ps) { GOD.ps.resetStats(); }
                if(GOD.INSTANCE) { GOD.INSTANCE.genMap = true; }
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene(world);
        }
	}
}

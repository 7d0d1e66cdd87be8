/*
 * A destructible object built on the enemy state machine, with one health and no walking or
 * attacking. Breaking it restores player stamina and shakes the camera instead of counting a kill.
 */
using UnityEngine;

public class Breakable : EnemyBehavior {

	// Use this for initialization
	void Start () {
        init(); health = 1.0f; lootTimer = 0.5f;
	}

    protected override void rewardShake()
    {
        GOD.ps.regenStam(20.0f/Time.deltaTime);
        CameraFollow.addScreenShake(0.005f,0.2f,0.1f,40.0f);
    }
	
	// Update is called once per frame
	void Update () {
        // Velocity is cleared each frame, so pushes never move it.
        rb.velocity = Vector3.zero;
        runStates();
	}

    protected override void Attack() { }

    protected override void attack() { }

    protected override void Walk() { }
}

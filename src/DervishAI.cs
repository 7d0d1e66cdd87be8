/*
 * An enemy whose attack is a single contact check on the attack's first frame, followed by a
 * 1.08-second recoil animation. Being hurt also ends in that same recoil. It reuses the base walk
 * and state machine and overrides only the attack and what follows a hurt.
 */
using UnityEngine;

public class DervishAI : EnemyBehavior {

	// Use this for initialization
	void Start () {
        init(); health = 3.0f;
	}

    /// <summary>
    /// Shared by attacking, blocking and hurt recovery. The 1.2-second cooldown outlasts the
    /// 1.08-second state, so another attack cannot begin as the recoil ends.
    /// </summary>
    void recoil()
    {
        anim.SetTrigger("recoil");
        nextState = 1.08f;
        attackCD = 1.2f;
    }

    /// <summary>
    /// Going to RECOIL instead of WALK keeps the enemy idle for 1.08 more seconds after each hurt.
    /// </summary>
    protected override void hurtEnd()
    {
        state = EnemyState.RECOIL;
        recoil();
    }

    protected override void Attack()
    {
        nextState -= Time.deltaTime;
        // hit was cleared by attack, so this range check of 0.1 runs once, on the first ATTACK
        // frame.
        if (!hit)
        {
            hit = true;
            Vector3 dist = player.transform.position - transform.position;
            dist.z = 0;
            if (dist.magnitude <= 0.1f)
            {
                if (player.state == PlayerBehavior.PlayerState.BLOCK)
                {
                    state = EnemyState.RECOIL;
                    recoil();
                    player.blocked();
                    CameraFollow.addScreenShake(0.05f, 0.1f, 0.1f, 70.0f);
                }
                else
                {
                    player.hurt(Random.Range(15.0f, 35.0f),true);
                }
            }
        }
        if (nextState <= 0.0f)
        {
            state = EnemyState.WALK;
        }
    }

    protected override void attack()
    {
        if (attackCD > 0) { return; }
        hit = false;
        state = EnemyState.ATTACK;
        recoil();
    }



    // Update is called once per frame
    void Update () {
        runStates();
	}
}

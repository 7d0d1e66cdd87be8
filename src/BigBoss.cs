/*
 * Runs the boss on top of the shared enemy state machine. Update sets the boss's draw depth and
 * publishes its health, then runStates sends control to walking, recoil or the attack overrides.
 * Each time an attack starts, it picks at random between a lunging melee strike and an eight-way
 * energy-ball cast. It sets a countdown in nextState and clears the lunged and hit flags, so each
 * phase fires once per attack. Attack counts nextState down, and the chosen routine fires its
 * effects as the countdown crosses fixed thresholds. On death it drops the key item with index 0
 * instead of ordinary loot.
 */
using UnityEngine;

public class BigBoss : EnemyBehavior {

    /// <summary>
    /// Chooses which routine Attack runs; it is picked again each time an attack starts.
    /// </summary>
    bool casting;
    /// <summary>
    /// Set once the lunge or volley of the current attack has fired, so that effect happens only
    /// once per attack.
    /// </summary>
    bool lunged;

	// Use this for initialization
	void Start () {
        init();
        // These override the defaults that init has just set, so init must run first.
        health = 15.0f; seekRange = 5.0f; attackRange = 0.5f;
        boss = true;
        // Lets the boss health bar reveal itself; resetWorld in GOD clears it again.
        GOD.fightingBoss = true;
	}

    protected override void pinata()
    {
        GOD.spawnKeyLoot(0, transform.position);
    }

    void physAttack()
    {
        // The lunge fires on the first frame nextState drops to 1.0, about 0.83 seconds into the
        // 1.83-second melee attack.
        if (nextState <= 1.0f && !lunged)
        {
            lunged = true;
            Vector3 dir = player.transform.position - transform.position;
            dir.z = 0; dir.Normalize(); dir *= 1500.0f;
            // Zeroing velocity first makes the 1500-unit impulse the whole of the lunge, whatever
            // the boss was doing before.
            rb.velocity = Vector2.zero;
            rb.AddForce(new Vector2(dir.x, dir.y));
            GOD.playSound(7);
        }
        // The hit window runs from 0.9 down to 0.6. Because hit is set only on contact, range is
        // checked every frame in the window until the player comes within 0.2.
        if (nextState <= 0.9f && nextState >= 0.6f && !hit)
        {
            Vector3 dist = player.transform.position - transform.position;
            dist.z = 0;
            if (dist.magnitude <= 0.2f)
            {
                hit = true;
                if (player.state == PlayerBehavior.PlayerState.BLOCK)
                {
                    state = EnemyState.RECOIL;
                    anim.SetTrigger("recoil");
                    rb.velocity = Vector2.zero;
                    // Recoil lasts 0.9 seconds, and the next attack is 1.3 to 1.6 seconds away
                    // (0.9 plus 0.4 to 0.7).
                    nextState = 0.9f;
                    attackCD = nextState + Random.Range(0.4f,0.7f);
                    player.blocked();
                    CameraFollow.addScreenShake(0.05f,0.1f,0.1f,70.0f);
                }
                else
                {
                    player.hurt(Random.Range(35.0f, 55.0f),true);
                }
            }
        }
    }

    void magicAttack()
    {
        // The volley fires when the 1.625-second cast falls to 0.7, about 0.925 seconds in.
        if(!lunged && nextState <= 0.7f)
        {
            lunged = true;
            GOD.createEball(new Vector2(1, 0), transform);
            GOD.createEball(new Vector2(-1, 0), transform);
            GOD.createEball(new Vector2(0, 1), transform);
            GOD.createEball(new Vector2(0, -1), transform);
            // Diagonals use unit components, so all eight balls leave at the same speed.
            float root2 = 1.0f / Mathf.Sqrt(2.0f);
            GOD.createEball(new Vector2(root2, root2), transform);
            GOD.createEball(new Vector2(-root2, root2), transform);
            GOD.createEball(new Vector2(root2, -root2), transform);
            GOD.createEball(new Vector2(-root2, -root2), transform);
            GOD.playSound(5);
        }
        // Unlike the melee window, this check runs only once. hit is set whether or not the player
        // is within 0.23, so the close-range burst can land only on that single frame.
        if (nextState <= 0.7f && !hit)
        {
            hit = true;
            Vector3 dist = player.transform.position - transform.position;
            dist.z = 0;
            if (dist.magnitude <= 0.23f)
            {
                player.hurt(Random.Range(15.0f, 35.0f),false);
            }
        }
    }

    protected override void Attack()
    {
        nextState -= Time.deltaTime;
        if (!casting)
        {
            physAttack();
        }
        else
        {
            magicAttack();
        }
        
        
        if (nextState <= 0.0f)
        {
            state = EnemyState.WALK;
        }
    }

    // Update is called once per frame
    void Update () {
        // Clamped so the shared bossHealth read by the health bar never goes negative.
        if (health < 0) health = 0;
        GOD.bossHealth = health;
        Vector3 npos = transform.position;
        // Until runStates finds the player, the boss stands as if the player were below it.
        Vector3 ppos = player != null ? player.transform.position : npos;
        // The boss uses z 24 when the player is higher up the screen and z 26 otherwise, so their
        // relative depth follows their vertical order; a corpse is pushed back to 35.
        if (ppos.y > transform.position.y)
        {
            npos.z = 24;
        }
        else
        {
            npos.z = 26;
        }
        if (state == EnemyState.DEAD)
        {
            npos.z = 35;
        }
        transform.position = npos;
        runStates();
    }

    protected override void attack()
    {
        if (attackCD > 0) { return; }
        hit = false;
        // The integer overload gives 0 to 99, so values 51 to 99 choose casting, 49 chances in
        // 100.
        if (Random.Range(0, 100) > 50) casting = true;
        else casting = false;
        state = EnemyState.ATTACK;
        if(casting)
        {
            anim.SetTrigger("magic");
            nextState = 1.625f;
            lunged = false;
        }
        else
        {
            anim.SetTrigger("attack");
            nextState = 1.83f;
            lunged = false;
        }
        // The cooldown outlasts the attack. For example, melee gives 1.83 plus 0.2 to 0.5, so 2.03
        // to 2.33 seconds pass before the next attack can start.
        attackCD = nextState + Random.Range(0.2f, 0.5f);
    }
}

/*
 * Base state machine shared by the enemies. runStates, called each frame, first handles death and
 * the loot delay, then runs down attackCD, finds the player and freezes non-boss enemies that are
 * off screen. It then dispatches by state: WALK seeks or wanders and calls attack when in range,
 * ATTACK counts down nextState and runs one hit check, and HURT and RECOIL count nextState back
 * down to walking. Subclasses call init in their own Start, override the virtual hooks, and tune
 * the protected ranges and timings. hurt is the entry point for damage.
 */
using UnityEngine;

public class EnemyBehavior : MonoBehaviour {
    public enum EnemyState
    {
        ATTACK,
        RECOIL,
        HURT,
        WALK,
        DEAD
    };
    public EnemyState state = EnemyState.WALK;
    protected Rigidbody2D rb; protected Animator anim;
    public float moveSpeed = 0.3f;
    /// <summary>
    /// Seconds until the next random wander push.
    /// </summary>
    protected float timer;
    /// <summary>
    /// Seconds left in the current timed state (ATTACK, HURT or RECOIL).
    /// </summary>
    protected float nextState;
    protected float attackCD;
    /// <summary>
    /// Marks that the current attack's hit check has run; attack clears it.
    /// </summary>
    protected bool hit;
    /// <summary>
    /// The default hit check fires when nextState falls to 0.3, i.e. 0.5 seconds into an 0.8-second
    /// attack.
    /// </summary>
    protected float hitDelay = 0.3f;
    protected float hitRange = 0.13f;
    protected float attackRange = 0.1f;
    protected float seekRange = 0.5f;
    public float health;
    protected float attackLength = 0.8f;
    /// <summary>
    /// Seconds between death and the pinata drop.
    /// </summary>
    protected float lootTimer;
    /// <summary>
    /// Bosses keep acting while off screen.
    /// </summary>
    protected bool boss;
    protected PlayerBehavior player;

	// Use this for initialization
	void Start () {
        init();
	}

    /// <summary>
    /// Sets a default health of 4 and a loot delay of 1.5, so subclasses must assign their own
    /// values after calling it.
    /// </summary>
    protected void init()
    {
        player = FindObjectOfType<PlayerBehavior>();
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        health = 4.0f; lootTimer = 1.5f;
        Vector3 targ = transform.position;
        targ.z = 29;
        transform.position = targ;
    }

    protected virtual void rewardShake()
    {
        GOD.ps.kills++;
        GOD.ps.AddEXP(10);
        CameraFollow.addScreenShake(0.015f, 0.9f, 0.2f, 20.0f);            
    }

    public virtual void hurt(float amount)
    {
        // While HURT, further damage is ignored, giving a 0.3-second grace period after each hit.
        if (state == EnemyState.HURT) return;
        health -= amount;
        if (health <= 0)
        {
            anim.SetTrigger("die");
            GOD.playSound(2);
            state = EnemyState.DEAD;
            // The collider is disabled so the corpse takes no more contacts. The position is then
            // snapped to the 1/HALF_HEIGHT grid and pushed back to z 41.
            CircleCollider2D col = GetComponent<CircleCollider2D>();
            col.enabled = false;
            rewardShake();
            Vector3 pos = transform.position;
            // For example, 1.234 × 128 = 157.95, which floors to 157, and 157 / 128 = 1.2265625.
            pos.x = Mathf.Floor(pos.x * GOD.HALF_HEIGHT) / GOD.HALF_HEIGHT;
            pos.y = Mathf.Floor(pos.y * GOD.HALF_HEIGHT) / GOD.HALF_HEIGHT;
            pos.z = 41;
            transform.position = pos;

        }
        else
        {
            CameraFollow.addScreenShake(0.005f,0.2f,0.1f,50.0f);
            rb.velocity = Vector2.zero;
            state = EnemyState.HURT;
            anim.SetTrigger("hurt");
            nextState = 0.3f;
            // After a hurt, the next attack waits 0.5 to 0.9 seconds.
            attackCD = 0.4f + Random.Range(0.1f, 0.5f);
        }
    }

    protected virtual void Attack()
    {
        nextState -= Time.deltaTime;
        if(nextState <= hitDelay && !hit)
        {
            hit = true;
            Vector3 dist = player.transform.position - transform.position;
            dist.z = 0;
            if (dist.magnitude <= hitRange)
            {
                if(player.state == PlayerBehavior.PlayerState.BLOCK)
                {
                    state = EnemyState.RECOIL;
                    anim.SetTrigger("recoil");
                    nextState = 0.9f;
                    // Adds 0.6 to whatever cooldown is left from the attack's start.
                    attackCD += 0.6f;
                    player.blocked();
                    CameraFollow.addScreenShake(0.05f,0.1f,0.1f,70.0f);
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

    protected virtual void hurtEnd()
    {
        state = EnemyState.WALK;
    }

    protected virtual void pinata()
    {
        GOD.spawnLoot(5, transform.position);
    }

    protected void runStates()
    {
        if (state == EnemyState.DEAD)
        {
            // Dead enemies are held still. pinata fires once, on the frame lootTimer crosses zero,
            // and never again because lootTimer is then no longer positive.
            rb.velocity = Vector3.zero;
            if (lootTimer > 0)
            {
                lootTimer -= Time.deltaTime;
                if (lootTimer <= 0) pinata();
            }
            return;
        }
        // The cooldown runs down in every live state, even off screen and while no player has been
        // found.
        attackCD -= Time.deltaTime;
        if(player == null)
        {
            // The frame is skipped until a player exists.
            player = FindObjectOfType<PlayerBehavior>();
            return;
        }
        if (!boss && !ScreenScale.ON_SCREEN(transform.position))
        {
            rb.velocity = Vector2.zero;
            return;
        }
        switch (state)
        {
            case EnemyState.WALK:
                Walk();
                break;
            case EnemyState.HURT:
                nextState -= Time.deltaTime;
                if (nextState <= 0.0f) { hurtEnd(); }
                break;
            case EnemyState.RECOIL:
                nextState -= Time.deltaTime;
                if (nextState <= 0.0f) state = EnemyState.WALK;
                break;
            case EnemyState.ATTACK:
                Attack();
                break;
        }
    }

	// Update is called once per frame
	void Update () {
        runStates();
	}

    protected virtual void attack()
    {
        if (attackCD > 0) { return; }
        hit = false;
        state = EnemyState.ATTACK;
        nextState = attackLength;
        anim.SetTrigger("attack");
        // The cooldown of 1.4 to 2.2 seconds counts from the attack's start, so it sets the gap
        // between attack starts.
        attackCD = 1.3f + Random.Range(0.1f, 0.9f);
    }

    protected virtual void Walk()
    {
        Vector3 dir = player.transform.position - transform.position;
        dir.z = 0;
        // Beyond seekRange, or with the player dead, the enemy gets a random push every 0.3
        // seconds. The integer overload gives each axis a value from -150 to 149.
        if (dir.magnitude > seekRange || player.state == PlayerBehavior.PlayerState.DEAD)
        {
            timer -= Time.deltaTime;
            if (timer <= 0.0f)
            {
                timer = 0.3f;
                int val = 150;
                rb.AddForce(new Vector2(Random.Range(-val, val), Random.Range(-val, val)));
            }
        }
        else
        {
            // Within attackRange, the velocity becomes zero and attack is tried; attack does
            // nothing while on cooldown. Otherwise the enemy moves straight toward the player at
            // moveSpeed.
            if (dir.magnitude <= attackRange)
            {
                dir = Vector3.zero;
                attack();
            }
            else
            {
                dir.Normalize();
            }
            dir *= moveSpeed;
            rb.velocity = dir;
        }
    }
}

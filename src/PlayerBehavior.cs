using UnityEngine;

/// <summary>
/// The player, played with the mouse: it walks around walls to the Selector or up to its target,
/// swings at the target, and blocks while the right button is held.
/// </summary>
public class PlayerBehavior : MonoBehaviour {

	public enum PlayerState {
		WALK,
		BLOCK,
		DEAD
	};
	public PlayerState state = PlayerState.WALK;
	public Transform target;
	public float moveSpeed = 0.5f;
	float reach = 0.15f;
	float attackCD;
	float swingTime = 0.5f;
	float swingCost = 10f;
	float blockCost = 15f;
	float blockDrain = 10f;
	float stamRegen = 10f;
	float deathTimer;
	Rigidbody2D rb;
	Animator anim;
	Selector selector;

	void Start () {
		rb = GetComponent<Rigidbody2D>();
		anim = GetComponent<Animator>();
		selector = FindObjectOfType<Selector>();
	}

	void Update () {
		rb.velocity = Vector2.zero;
		if(state == PlayerState.DEAD) {
			// A short pause before the game-over screen.
			deathTimer -= Time.deltaTime;
			if(deathTimer <= 0) GOD.GAME_OVER();
			return;
		}
		attackCD -= Time.deltaTime;
		if(Input.GetMouseButton(1) && GOD.ps.stamina > 0) {
			state = PlayerState.BLOCK;
			useStamina(blockDrain * Time.deltaTime);
			return;
		}
		state = PlayerState.WALK;
		GOD.ps.regenStam(stamRegen);
		if(target != null) {
			EnemyBehavior enemy = target.GetComponent<EnemyBehavior>();
			Vector3 dist = target.position - transform.position;
			dist.z = 0;
			if(enemy.state == EnemyBehavior.EnemyState.DEAD) {
				target = null;
			} else if(dist.magnitude > reach) {
				walkTo(target.position);
			} else if(attackCD <= 0 && GOD.ps.stamina >= swingCost) {
				attackCD = swingTime;
				useStamina(swingCost);
				anim.SetTrigger("attack");
				GOD.playSound(0);
				enemy.hurt(GOD.ps.getAttack());
			}
		} else if(selector && selector.active && walkTo(selector.transform.position)) {
			selector.deactivate();
		}
	}

	int tile(float v) {
		return (int)Mathf.Round(v * GOD.TILES_PER_UNIT);
	}

	/// <summary>
	/// Steps toward the destination's tile around walls. True once there, or where it can't be
	/// reached: a wall, outside the map, or walled off.
	/// </summary>
	bool walkTo(Vector3 dest) {
		int[,] map = GOD.GET_MAP();
		int px = tile(transform.position.x), py = tile(transform.position.y);
		int gx = tile(dest.x), gy = tile(dest.y);
		if(gx < 0 || gx >= GOD.MAP_X || gy < 0 || gy >= GOD.MAP_Y || map[gy, gx] == 2) return true;
		if(px == gx && py == gy) return true;
		// Searched from the destination, so the lowest count beside the player leads there.
		int[,] counts = ShortestPath.getShortArray(map, gx, gy, px, py);
		int[] shift = { -1, 0, 1, 0, 0, -1, 0, 1 };
		int best = -1, bx = 0, by = 0;
		for(int i = 0; i < shift.Length; i += 2) {
			int count = counts[py + shift[i + 1], px + shift[i]];
			if(count >= 0 && (best < 0 || count < best)) {
				best = count; bx = px + shift[i]; by = py + shift[i + 1];
			}
		}
		if(best < 0) return true;
		Vector3 step = new Vector3((float)bx / GOD.TILES_PER_UNIT - transform.position.x,
			(float)by / GOD.TILES_PER_UNIT - transform.position.y, 0);
		step.Normalize();
		rb.velocity = step * moveSpeed;
		return false;
	}

	void useStamina(float amount) {
		GOD.ps.stamina -= amount;
		if(GOD.ps.stamina < 0) GOD.ps.stamina = 0;
	}

	/// <summary>
	/// Physical hits are lessened by defense; at no health the player dies.
	/// </summary>
	public void hurt(float amount, bool physical) {
		if(state == PlayerState.DEAD) return;
		if(physical) amount -= GOD.ps.getDefense();
		if(amount < 0) amount = 0;
		GOD.ps.health -= amount;
		anim.SetTrigger("hurt");
		GOD.playSound(3);
		if(GOD.ps.health <= 0) {
			GOD.ps.health = 0;
			state = PlayerState.DEAD;
			anim.SetTrigger("die");
			GOD.playSound(6);
			deathTimer = 1.5f;
		}
	}

	/// <summary>
	/// Called by an enemy whose hit the block stopped.
	/// </summary>
	public void blocked() {
		useStamina(blockCost);
		GOD.playSound(4);
	}
}

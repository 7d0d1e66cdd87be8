using UnityEngine;

public class Selector : MonoBehaviour {

	private SpriteRenderer rend;
	private PlayerBehavior player;
	private Animator anim;
	public bool active;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		player = FindObjectOfType<PlayerBehavior>();
		rend = GetComponent<SpriteRenderer>();
	}

	public void deactivate() {
		active = false;
		rend.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!player) return;

		//allow During selection
		if(Input.GetMouseButton(0)) {
			rend.enabled = true;
			Collider2D[] colls = Physics2D.OverlapCircleAll(ScreenScale.WORLD_MOUSE, 0.07f);
 			bool done = false;

			// Targets are only picked on the press frame, so holding the button never retargets.
			if(colls.Length > 0 && Input.GetMouseButtonDown(0)) {
				foreach(Collider2D c in colls) {
					//check if t is pressing on an enemy
					EnemyBehavior enemy = c.gameObject.GetComponent<EnemyBehavior>();

					//Select the enemy as a target
					if(enemy) {
						// The loop does not stop, so the last enemy among the overlaps becomes the
						// target.
						player.target = enemy.transform;
						done = true;
						active = false;
						//play animation
						anim.SetTrigger("Attack");
						
					}
				}
			}
			//move the selector to where the mouse is
			if((!done && Input.GetMouseButtonDown(0)) || player.target == null) {
				transform.position = new Vector3(ScreenScale.WORLD_MOUSE.x,
												ScreenScale.WORLD_MOUSE.y,
												transform.position.z);

				//move the selector up one unit so it displays behind objects
				if(!active) {
					// z is only reset to 40 when the selector becomes active. Otherwise the
					// previous z is kept.
					anim.SetTrigger("Select");
					Vector3 pos = transform.position;
					pos.z = 40;
					transform.position = pos;
					active = true;
				}

				//deselect any selected enemies
				player.target = null;
			}
		}
		//follow the enemy and blink if it is selected
		if(player.target != null) {
			Vector3 targetPos = player.target.position + Vector3.up * .1f;
			targetPos.z = 10;
			transform.position = targetPos;
		}
		//make the selector invisible if it isn't needed
		else if(!active) {
			deactivate();
		}
	}
}

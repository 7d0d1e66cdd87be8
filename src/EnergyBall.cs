/*
 * A projectile that reacts to its first counted collision. Hitting the player deals damage and
 * destroys the ball. Hitting anything not tagged Boss starts an explode animation, and Update
 * destroys the ball 0.7 seconds later. Contacts with the Boss are ignored, and the ball keeps
 * flying.
 */
using UnityEngine;

public class EnergyBall : MonoBehaviour {

    bool exploding;
    float death;
	// Use this for initialization
	void Start () {
	}

    void Update()
    {
        if (exploding)
        {
            death -= Time.deltaTime;
            if (death <= 0.0f) Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Once exploding, later contacts do nothing.
        if (exploding) return;
        if (other.gameObject.tag == "Player")
        {
            PlayerBehavior pl = other.gameObject.GetComponent<PlayerBehavior>();
            // The integer overload gives 20 to 29 damage.
            pl.hurt(Random.Range(20, 30),false);
            Destroy(gameObject);
        }
        if (other.gameObject.tag == "Boss") return;
        exploding = true;
        death = 0.7f;
        Animator anim = GetComponent<Animator>();
        anim.SetTrigger("explode");
    }
}

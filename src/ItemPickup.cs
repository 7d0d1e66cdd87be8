/*
 * A pickup that, after a half-second delay, waits until the player is within 0.1 units. It then
 * plays a sound, adds value to gold and removes itself. An exit item also loads the ending scene.
 */
using UnityEngine;

public class ItemPickup : MonoBehaviour {

    public int value = 1;
    PlayerBehavior player;
    float pickupDelay;
    public bool exitItem;
	// Use this for initialization
	void Start () {
        pickupDelay = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
        // The delay keeps an item from being collected on the very frame it appears.
        if (pickupDelay > 0) { pickupDelay -= Time.deltaTime;return; }
        if(player == null)
        {
            player = FindObjectOfType<PlayerBehavior>();
            return;
        }
        Vector3 dist = player.transform.position - transform.position;
        dist.z = 0;
        if(dist.magnitude <= 0.1f)
        {
            GOD.playSound(1);
            GOD.ps.gold += value;
            if(exitItem)
            {
                GOD.LOAD_END();
            }
            Destroy(gameObject);
        }
	}
}

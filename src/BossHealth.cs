/*
 * Scales a boss health bar horizontally from GOD.bossHealth, easing toward the target value, and
 * enables its Image once a boss fight has begun. Instances flagged as background are only revealed
 * and never rescaled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHealth : MonoBehaviour {

    private float scale;
    private RectTransform rect;
    public bool background;
    bool activated;

    // Use this for initialization
    void Start()
    {
        rect = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        
        if (GOD.INSTANCE == null) return;
        if (GOD.ps == null) return;
        if(GOD.fightingBoss)
        {
            activated = true;
            Image img = GetComponent<Image>();
            img.enabled = true;
        }
        if (background) return;
        // 15 matches the boss's starting health, so a full-health boss gives a scale of 1.
        float targ = GOD.bossHealth / 15.0f;
        if (scale != targ)
        {
            scale = Mathf.Lerp(scale, targ, Time.deltaTime * 3.0f);
            // Snaps once within 0.02, because the lerp only approaches the target; after the snap,
            // the inequality above stops further rescaling.
            if (Mathf.Abs(scale - targ) <= 0.02f) scale = targ;
            rect.localScale = new Vector3(scale, 1, 1);
        }
    }
}

/*
 * Fills a Text once, at Start, with ps.floor, ps.level, ps.exp, ps.nextLevel, attack, defense,
 * kills and gold, one per line. The text is never refreshed, and it is left unchanged when GOD or
 * its stats are missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayStats : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Text txt = GetComponent<Text>();
        if(GOD.INSTANCE && GOD.ps)
        {
            PlayerStats ps = GOD.ps;
            string stats = string.Empty;
            stats += ps.floor + "\n";
            stats += ps.level + "\n";
            stats += ps.exp + "\n";
            stats += ps.nextLevel + "\n";
            stats += ps.getAttack() + "\n";
            stats += ps.getDefense() + "\n";
            stats += ps.kills + "\n";
            stats += ps.gold;
            txt.text = stats;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

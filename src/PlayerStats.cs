using UnityEngine;

/// <summary>
/// The run's stats, kept on the persistent GOD object.
/// </summary>
public class PlayerStats : MonoBehaviour {

	public int floor;
	public int level;
	public int exp;
	public int nextLevel;
	public int kills;
	public int gold;
	public float health;
	public float maxHealth = 100;
	public float stamina;
	public float maxStamina = 100;

	void Start () {
		resetStats();
	}

	public int getAttack() {
		return level + 1;
	}

	public int getDefense() {
		return level * 2;
	}

	public void resetStats() {
		floor = 1; level = 1;
		exp = 0; nextLevel = 50;
		kills = 0; gold = 0;
		health = maxHealth;
		stamina = maxStamina;
	}

	/// <summary>
	/// What is left over past nextLevel carries into the next level, which needs 25 more.
	/// </summary>
	public void AddEXP(int amount) {
		exp += amount;
		while(exp >= nextLevel) {
			exp -= nextLevel;
			level++;
			nextLevel += 25;
		}
	}

	public void regenStam(float rate) {
		stamina += rate * Time.deltaTime;
		if(stamina > maxStamina) stamina = maxStamina;
	}

	public float healthScale() {
		return health / maxHealth;
	}

	public float stamScale() {
		return stamina / maxStamina;
	}

	public float expScale() {
		return (float)exp / nextLevel;
	}
}

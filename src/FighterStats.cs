/*
 * Holds a fighter's stats and the power-up state that doubles them. Hits lower health and raise
 * painIndex through TakeDamage and TakePain. Regen runs every 0.1s to restore health, drain pain
 * and superPower, and end the power-up once superPower reaches zero.
 */
using UnityEngine;

public class FighterStats : MonoBehaviour {

	public FighterAnimationController animatorController;

	public float maxHealth = 250f;
	public float health = 250f;
	public float attack = 30f;
	public float defense = 5f;
	public float animSpeed = 1f;
	public float maxSpeed = 10f;
	public float acceleration = 30f;
	public float jumpPower = 50f;
	public float force = 3f;
	public float painAttack = 1f;

	public float regen = 1f;
	public float superPower = 100f;
	public float painRegen = 3f;
	public float painIndex = 0f;
	public float painResistance = 0f;

	public float detectionRange = 10f;

	/// <summary>
	/// Each getter scales its stat by this multiplier, and so do defense and painResistance when
	/// hits are taken.
	/// </summary>
	public float statsMultiplier = 1f;

	public bool powerActivated = false;
	public GameObject powerSprite;
	public GameObject blastPowerSprite;

	public float TakeDamage(float damage) {
		// Defense is subtracted and the result is floored at zero: 30 damage against defense 5 at
		// multiplier 1 deals 25.
		float realDamage = Mathf.Clamp (damage - statsMultiplier*defense, 0f, 9999999f);

		health -= realDamage;

		if (health < 0f)
			health = 0f;

		return realDamage;
	}

	public float TakePain(float pain) {
		float realPain = Mathf.Clamp (pain - statsMultiplier*painResistance, 0f, 9999999f);

		painIndex += realPain;

		return realPain;
	}

	// Use this for initialization
	void Start () {
		health = maxHealth;
		animatorController.animSpeed = animSpeed * statsMultiplier;

		InvokeRepeating ("Regen", 0f, 0.1f);
	}

	public float GetMaxSpeed() {
		return maxSpeed * statsMultiplier;
	}

	public float GetAcceleration() {
		return acceleration * statsMultiplier;
	}

	public float GetForce() {
		return force * statsMultiplier;
	}

	public float GetAttack() {
		return attack * statsMultiplier;
	}

	public float GetPainAttack() {
		return painAttack * statsMultiplier;
	}
		
	public void AddPower (float power) {
	
		// Each point of damage dealt adds a tenth of a point. Only crossing 100 while powered down
		// caps superPower and triggers the power-up, so gains made while powered are not capped.
		superPower += power / 10f;
		if (superPower > 100f && !powerActivated) {
			superPower = 100f;
			powerActivated = true;
			statsMultiplier = 2f;
			animatorController.animSpeed = animSpeed * statsMultiplier;
			animatorController.PowerUp ();
			if (blastPowerSprite) {
				blastPowerSprite.SetActive (true);
				blastPowerSprite.GetComponent<ParticleSystem> ().Play ();
			}
			if (powerSprite) {
				powerSprite.SetActive (true);
			}
		}
	}

	void Regen() {
		if (powerActivated) {
			// While powered, the drain is 2.5 per 0.1s tick, so a full 100 runs out in 40 ticks,
			// about 4 seconds.
			superPower -= 2.5f;
			health += regen;
			painIndex -= painRegen;
		} else {
			superPower -= 0.1f;
			health += regen / 10f;
			painIndex -= painRegen / 10f;
		}

		if (painIndex < 0f)
			painIndex = 0f;

		if (superPower < 0f) {
			superPower = 0f;

			if (powerActivated) {
				powerActivated = false;
				statsMultiplier = 1f;
				animatorController.animSpeed = animSpeed * statsMultiplier;
				if (powerSprite) {
					powerSprite.SetActive (false);
				}
				if (blastPowerSprite) {
					blastPowerSprite.SetActive (false);
				}
			}
		}

		if (health > maxHealth)
			health = maxHealth;
	}
}

/*
 * Runs a timed hit zone that, while on, hits each fighter its trigger touches and reports the
 * damage dealt back to its own fighter. Activate stores the attack numbers and draws a new attack
 * ID, and victims refuse any ID they have already taken.
 */
using UnityEngine;

public class FighterAttackPart : MonoBehaviour {

	public TrailRenderer trail;
	public FighterMainController mainController;
	public int attackSoundIndex = 0;

	public GameObject self;

	private float attackPower = 0f;
	private float attackForce = 0f;
	private float attackPain = 0f;

	private bool activated = false;

	/// <summary>
	/// A new ID is drawn on each activation, so one swing lands once per victim even when several
	/// of that victim's colliders touch this trigger.
	/// </summary>
	private float uniqueID = 0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D collision) {
		if(activated) {
			FighterMainController victim = collision.gameObject.GetComponentInParent<FighterMainController>();
		
			if(victim) {
				// The push scales with the gap between the fighters: force 3 and an offset of (2,
				// 0) give an impulse of (6, 0).
				float damageReport = victim.TakeDamage(attackPower, attackPain, attackForce * (victim.transform.position-self.transform.position), uniqueID);

				// A negative result means the hit was refused, either as a repeat ID or because
				// the victim is dead.
				if(damageReport >= 0f) {
					mainController.ReportDamage(damageReport, attackPain, this.transform.position);
				}
			}
		}
	}

	public void Activate(float attackPower, float attackForce, float attackPain, float activeDuration) {
		activated = true;
		uniqueID = UnityEngine.Random.Range (0, 999999);

		this.attackPower = attackPower;
		this.attackForce = attackForce;
		this.attackPain = attackPain;
		// Cancelling first makes a new activation restart the timer rather than end early on the
		// old one.
		CancelInvoke ("Deactivate");
		Invoke ("Deactivate", activeDuration);

		trail.enabled = true;
		this.mainController.soundController.PlayAttackSound (attackSoundIndex);
	}

	public void Deactivate() {
		activated = false;

		trail.enabled = false;
		trail.Clear ();
	}


}

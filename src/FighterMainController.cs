/*
 * Moves a fighter and drives its senses, hits and death. Each frame, Update caps horizontal speed
 * and turns the fighter toward the nearest living fighter found by two side raycasts. It tracks
 * landings and brakes when no walk input has arrived recently. Input methods such as Walk, Jump,
 * Duck and Attack set short flags that timed Invoke calls clear later. TakeDamage and ReportDamage
 * are the two ends of a hit: the attacked fighter takes the damage, and the attacker gains power
 * and shows a shockwave.
 */
using System.Collections.Generic;
using UnityEngine;

public class FighterMainController : MonoBehaviour {

	public FighterAnimationController animationController;
	public FighterAttackController attackController;
	public FighterSoundController soundController;

	public FighterStats stats;

	public Rigidbody2D body;

	public GroundDetector groundDetector;

	public LayerMask targets;

	public GameObject shockWaveModel;

	public Transform container;

	public SpriteRenderer head;

	public bool isDead = false;

	/// <summary>
	/// Holds the attack IDs taken in the last second, oldest first; each ID is dropped by
	/// RemoveDamageID one second after it was added.
	/// </summary>
	List<float> damageIDs = new List<float> ();

	private bool justJumped;
	private bool isDucking;
	private bool isWalking;
	private bool onAir = false;

	/// <summary>
	/// Holds +1 or -1 for the side the fighter faces; it flips the sprite scale and turns velocity
	/// into a forward speed for the animator.
	/// </summary>
	private float facing = 1f;

	private bool isTakingDamage = false;

	public GameObject target;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!isDead) {
			if (body.velocity.x > stats.GetMaxSpeed ()) {
				body.velocity = new Vector2 (stats.GetMaxSpeed (), body.velocity.y);
			} else if (body.velocity.x < -stats.GetMaxSpeed ()) {
				body.velocity = new Vector2 (-stats.GetMaxSpeed (), body.velocity.y);
			}


			AutoFaceTarget ();
		}
			
		// onAir turns true once the detector loses ground, and turns false on the first frame it
		// regains ground, so the landing sound plays once per landing.
		if (!onAir) {
			if (!groundDetector.IsOnGround ()) {
				onAir = true;
			}
		} else {
			if (groundDetector.IsOnGround ()) {
				soundController.PlayLanding ();

				onAir = false;
			}
		}


		// Multiplying by facing gives speed relative to the way the fighter faces, so a fighter
		// backing away gets a negative value.
		animationController.UpdateMovementData (body.velocity.x * facing, body.velocity.y, groundDetector.IsOnGround ());

		// Walk keeps isWalking true for only 0.1s, so this braking starts soon after input stops.
		if (!isWalking && !isTakingDamage && !isDead)
			Stop ();
	}

	public void Walk(float modifier) {
		if (!animationController.inAction && !isDucking && !isTakingDamage && !isDead) {
			// A modifier of 1 walks right and -1 walks left; its value also becomes the facing.
			body.AddForce (this.transform.right * stats.GetAcceleration () * modifier);
			isWalking = true;

			facing = modifier;

			CancelInvoke ("StopWalking");
			Invoke ("StopWalking", 0.1f);
		}
	}

	void StopWalking() {
		isWalking = false;
	}

	public void Duck() {
		if (!isDead) {
			animationController.SetDuck (true);
			CancelInvoke ("UnDuck");
			Invoke ("UnDuck", 0.25f);

			isDucking = true;
		}
	}

	public void UnDuck() {
		animationController.SetDuck (false);
		isDucking = false;
	}

	public void Jump() {
		// The ground detector keeps reporting ground for up to 0.2s after contact ends, so
		// justJumped blocks a second impulse during that window.
		if (groundDetector.IsOnGround () && !justJumped && !isDead) {
			body.AddForce (this.transform.up * stats.jumpPower, ForceMode2D.Impulse);
			animationController.Jump ();
			justJumped = true;
			UnDuck ();
			soundController.PlayJump ();

			Invoke ("JumpedAlready", 0.2f);
		}
	}

	void JumpedAlready() {
		justJumped = false;
	}

	void AutoFaceTarget() {
		ScanTarget ();

		// When no ray hits, the previous target is kept, and the fighter keeps facing it until it
		// dies.
		if (target != null) {
			if (target.transform.position.x > this.transform.position.x) {
				facing = 1f;
			} else {
				facing = -1f;
			}

			if (target.GetComponent<FighterMainController> ().isDead) {
				target = null;
			}
		} 

		this.transform.localScale = new Vector3 (Mathf.Abs (this.transform.localScale.x) * facing, this.transform.localScale.y);
	}

	void ScanTarget() {
		float minDistance = 1000f;

		// The rays start one unit to each side of the fighter's centre. The right-hand hit sets
		// minDistance, and a left-hand hit replaces it only if it is closer. With no right-hand
		// hit, minDistance stays at 1000, so any left-hand hit is taken.
		RaycastHit2D hit = Physics2D.Raycast (this.transform.position + Vector3.right, Vector2.right, stats.detectionRange, targets);
		if (hit.collider != null) {
			if (hit.collider.GetComponent<FighterMainController> ()) {
				if (!hit.collider.GetComponent<FighterMainController> ().isDead) {
					minDistance = Vector2.Distance (hit.collider.transform.position, this.transform.position);
					target = hit.collider.gameObject;
				}
			} else if (hit.collider.GetComponentInParent<FighterMainController> ()) {
				if (!hit.collider.GetComponentInParent<FighterMainController> ().isDead) {
					minDistance = Vector2.Distance (hit.collider.transform.position, this.transform.position);
					target = hit.collider.GetComponentInParent<FighterMainController> ().gameObject;
				}
			}
		}
			
		hit = Physics2D.Raycast (this.transform.position + Vector3.left, Vector2.left, stats.detectionRange, targets);
		if (hit.collider != null) {
			if (hit.collider.GetComponent<FighterMainController> ()) {
				if (!hit.collider.GetComponent<FighterMainController> ().isDead) {
					float distance = Vector2.Distance(hit.collider.transform.position, this.transform.position);

					if (minDistance > distance) {
						target = hit.collider.gameObject;
					}
				}
			} else if (hit.collider.GetComponentInParent<FighterMainController> ()) {
				if (!hit.collider.GetComponentInParent<FighterMainController> ().isDead) {
					float distance = Vector2.Distance(hit.collider.transform.position, this.transform.position);

					if (minDistance > distance) {
						target = hit.collider.GetComponentInParent<FighterMainController> ().gameObject;
					}
				}
			}
		}
	}

	public void Stop() {
		// The push runs against the current horizontal velocity at full acceleration, and it is
		// zero when the fighter is standing still.
		float direction = 0f;
		if(body.velocity.x > 0f) {
			direction = -1f;
		} else if(body.velocity.x < 0f) {
			direction = 1f;
		}

		body.AddForce(direction * stats.GetAcceleration() * Vector2.right);
	}

	public void ActivateAttack(string attackName) {
		
		FighterAttackData foundData = attackController.FindAttackDataByName (attackName);
		if(foundData != null) {
			// Each stat is multiplied by the named attack's multiplier; an unknown name does
			// nothing.
			attackController.SaveAttack (stats.GetAttack()*foundData.attackMultiplier, stats.GetForce()*foundData.forceMultiplier, foundData.painMultiplier * stats.GetPainAttack(), foundData.activeDuration);
		}
	}

	public void Attack(int index) {
		if(!isDead)
			animationController.Attack (index);
	}

	public void ReportDamage(float damage, float pain, Vector3 shockPoint) {
		
		// The shockwave size is damage times pain over 100, so damage 40 with pain 5 gives a scale
		// of 2.
		float size = damage * pain / 100f;

		GameObject sw = Instantiate (shockWaveModel, container);
		sw.transform.localScale = new Vector3 (size, size);
		sw.transform.position = shockPoint;

		stats.AddPower (damage);
	}

	/// <summary>
	/// It returns the damage left after defense, or -1 when the fighter is dead or the attack ID
	/// has already hit.
	/// </summary>
	public float TakeDamage(float damage, float pain, Vector3 force, float attackID) {
		if (!isDead) {
			bool sameAttack = false;
			// The loop checks every stored ID without stopping early.
			foreach (float f in damageIDs) {
				if (f == attackID) {
					sameAttack = true;
				}
			}

			if (!sameAttack) {
				damageIDs.Add (attackID);
				float realDamage = stats.TakeDamage (damage);
				stats.TakePain (pain);

				isTakingDamage = true;
				animationController.Hurt (stats.painIndex);
				soundController.PlayRandomHitSound ();

				body.AddForce (force, ForceMode2D.Impulse);
				CancelInvoke ("RelievePain");
				// The hurt lock lasts painIndex/10 seconds, so a painIndex of 5 blocks walking and
				// braking for 0.5s.
				Invoke ("RelievePain", stats.painIndex / 10f);

				Invoke ("RemoveDamageID", 1f);

				// FighterStats clamps health at 0, so an exact test for zero catches a killing
				// hit.
				if (stats.health == 0) {
					Dead ();
				}

				return realDamage;
			} else {
				return -1f;
			}
		} else {
			return -1f;
		}
	}

	void RemoveDamageID() {
		// Removing index 0 works because IDs are added in order and each is removed exactly one
		// second later.
		damageIDs.RemoveAt (0);
	}

	void RelievePain() {
		isTakingDamage = false;
	}

	void Dead() {
		isDead = true;
		Invoke ("DestroyBody", 5f);
		this.groundDetector.gameObject.SetActive (false);
		animationController.SetDeath (isDead);

		body.velocity = new Vector2 (body.velocity.x * 2f, body.velocity.y);
		body.AddForce (Vector2.up * body.mass * 25f, ForceMode2D.Impulse);

		// Invoke runs on scaled time, so at a time scale of 0.1 the 0.05s wait lasts about half a
		// real second.
		Time.timeScale = 0.1f;
		Invoke ("ReturnTime", 0.05f);
	}

	void ReturnTime() {
		Time.timeScale = 1f;
	}

	void DestroyBody() {
		Destroy (this.gameObject);
	}
}

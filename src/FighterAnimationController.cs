using UnityEngine;

/// <summary>
/// Passes one fighter's state to its Animator. inAction is set while an attack plays, and only the
/// end of the attack clip or being hurt clears it.
/// </summary>
public class FighterAnimationController : MonoBehaviour {

	public Animator anim;

	public float animSpeed = 1f;

	public bool inAction = false;

	// Update is called once per frame
	void Update () {
		anim.speed = animSpeed;
	}

	public void UpdateMovementData(float speedX, float speedY, bool onGround) {
		anim.SetFloat ("speed x", speedX);
		anim.SetFloat ("speed y", speedY);
		anim.SetBool ("on ground", onGround);
	}

	public void SetDuck(bool duck) {
		anim.SetBool ("duck", duck);
	}

	public void Jump() {
		anim.SetTrigger ("jump");
	}

	public void Attack(int index) {
		if (!inAction) {
			inAction = true;
			anim.SetTrigger ("attack " + index);
		}
	}

	// Called by the animation event at the end of each attack clip.
	public void FinishAttack() {
		inAction = false;
	}

	public void Hurt(float pain) {
		// Being hit cuts the attack short.
		inAction = false;
		anim.SetFloat ("pain", pain);
		anim.SetTrigger ("hurt");
	}

	public void SetDeath(bool dead) {
		anim.SetBool ("dead", dead);
	}

	public void PowerUp() {
		anim.SetTrigger ("power up");
	}
}

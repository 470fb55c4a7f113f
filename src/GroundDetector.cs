/*
 * Reports ground contact with objects tagged "Ground". The flag stays set for 0.2s after the last
 * collision-stay callback and clears at once when contact ends.
 */
using UnityEngine;

public class GroundDetector : MonoBehaviour {

	private bool onGround;

	// Use this for initialization
	void Start () {
		
	}

	public bool IsOnGround() {
		return onGround;
	}

	void OnCollisionStay2D (Collision2D collision) {
		if (collision.gameObject.tag == "Ground") {
			onGround = true;
			CancelInvoke ("UnOnGround");
			Invoke ("UnOnGround", 0.2f);
		}
	}

	void OnCollisionExit2D (Collision2D collision) {
		if (collision.gameObject.tag == "Ground") {
			UnOnGround ();
		}
	}

	void UnOnGround() {
		onGround = false;
	}
}

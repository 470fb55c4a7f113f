/*
 * Plays the fighter's sounds through two AudioSources. Attack clips go through attackSource and
 * every other clip through hitSource, and PlayOneShot lets clips overlap.
 */
using System.Collections.Generic;
using UnityEngine;

public class FighterSoundController : MonoBehaviour {

	public List<AudioClip> attackSounds;
	public AudioSource attackSource;

	public List<AudioClip> hitSounds;
	public List<AudioClip> shieldHitSounds;
	public AudioClip jumpSound;
	public AudioClip landingSound;

	public AudioSource hitSource;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PlayAttackSound(int index) {
		this.attackSource.PlayOneShot (attackSounds [index]);
	}

	public void PlayHitSound(int index) {
		this.hitSource.PlayOneShot (hitSounds [index]);
	}

	public void PlayRandomHitSound() {
		// The integer Range excludes its maximum, so the index stays within the list whenever the
		// list has at least one clip.
		int index = Random.Range (0, hitSounds.Count);
		this.hitSource.PlayOneShot (hitSounds [index]);
	}

	public void PlayShieldHitSound(int index) {
		this.hitSource.PlayOneShot (shieldHitSounds [index]);
	}

	public void PlayJump() {
		this.hitSource.PlayOneShot (jumpSound);
	}

	public void PlayLanding() {
		this.hitSource.PlayOneShot (landingSound);
	}
}

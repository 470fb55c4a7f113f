using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a fighter's attacks and hitboxes, and the values of the attack in play.
/// </summary>
public class FighterAttackController : MonoBehaviour {

	public List<FighterAttackData> attacks;
	public List<FighterAttackPart> attackParts;

	private float attackPower = 0f;
	private float attackForce = 0f;
	private float attackPain = 0f;
	private float activeDuration = 0f;

	public FighterAttackData FindAttackDataByName(string attackName) {
		foreach (FighterAttackData data in attacks) {
			if (data.attackName == attackName) {
				return data;
			}
		}

		return null;
	}

	public void SaveAttack(float attackPower, float attackForce, float attackPain, float activeDuration) {
		this.attackPower = attackPower;
		this.attackForce = attackForce;
		this.attackPain = attackPain;
		this.activeDuration = activeDuration;
	}

	// Called by the animation event at the swing's hit frame, with the index of the striking part.
	public void ActivateAttackPart(int index) {
		attackParts [index].Activate (attackPower, attackForce, attackPain, activeDuration);
	}
}

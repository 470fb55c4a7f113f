/// <summary>
/// One attack, found by name from the animation event that starts it.
/// </summary>
[System.Serializable]
public class FighterAttackData {

	public string attackName;
	public float attackMultiplier = 1f;
	public float forceMultiplier = 1f;
	public float painMultiplier = 1f;
	public float activeDuration = 0.2f;
}

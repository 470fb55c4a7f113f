/*
 * Drives the fight scene through the example's typed commands and checks movement by keys and
 * touch stick, attacks, facing, damage and pain arithmetic, power mode and death. Each test first
 * issues "fight" so Program.fight holds a player and a foe, then advances time with "hold",
 * "touch" and "wait" before reading their fields. Log counts start from zero in each test because
 * the base class captures console output per test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FightTests : SceneTest
{
	/// <summary>
	/// Program.fight is read on every access, so after a second "fight" command these properties
	/// refer to the newly built fighters.
	/// </summary>
	FighterMainController player => Program.fight.player;
	FighterMainController foe => Program.fight.foe;

	/// <summary>
	/// A missing "duck" entry yields the default value, which true.Equals reports as false, so an
	/// absent key reads as not ducking instead of throwing.
	/// </summary>
	static bool Ducking(FighterMainController f) => true.Equals(f.animationController.anim.parameters.GetValueOrDefault("duck"));

	[Fact]
	public void KeysWalkJumpDuckAndAttack()
	{
		Do("fight");
		Do("hold D 1");
		Assert.Equal(player.stats.maxSpeed, player.body.velocity.x, 3);
		Do("wait 0.5");
		// Half a second after D is released, the horizontal speed has decayed to at most 0.6 in
		// either direction.
		Assert.InRange(Math.Abs(player.body.velocity.x), 0f, 0.6f);
		Do("hold A 0.2");
		Assert.True(player.body.velocity.x < -1f);

		Do("wait 1");
		Do("hold W 0.3");
		Assert.True(player.transform.position.y > 1.5f);
		// Still airborne here, so nothing has landed yet; the jump and the landing each log
		// exactly once only after the fighter comes down.
		Assert.Equal(0, Logged("player plays landing"));
		Do("wait 1");
		Assert.Equal(1, Logged("player plays jump"));
		Assert.Equal(1, Logged("player plays landing"));

		Do("hold S 0.1");
		Assert.True(Ducking(player));
		Do("wait 0.3");
		Assert.False(Ducking(player));

		// J, I, K and L map in order to attacks 1 to 4.
		string keys = "JIKL";
		for (int i = 0; i < 4; i++)
		{
			Do("hold " + keys[i] + " 0.05");
			Assert.True(player.animationController.anim.parameters.ContainsKey("attack " + (i + 1)));
			Do("wait 0.4");
		}
	}

	/// <summary>
	/// Each case touches one point for 0.2 s and gives the expected walk sign, jump and duck: a
	/// downward diagonal only ducks, an upward diagonal walks and jumps, and 110 100 causes no
	/// movement at all.
	/// </summary>
	[Theory]
	[InlineData("200 100", 1, false, false)]
	[InlineData("0 100", -1, false, false)]
	[InlineData("100 200", 0, true, false)]
	[InlineData("100 0", 0, false, true)]
	[InlineData("200 0", 0, false, true)]
	[InlineData("200 150", 1, true, false)]
	[InlineData("200 50", 0, false, true)]
	[InlineData("110 100", 0, false, false)]
	public void StickSnapsToEightDirections(string at, int walk, bool jump, bool duck)
	{
		Do("fight");
		Do("touch " + at + " 0.2");
		Assert.Equal(walk, Math.Sign(player.body.velocity.x));
		Assert.Equal(jump, player.transform.position.y > 1.1f);
		Assert.Equal(duck, Ducking(player));
	}

	[Fact]
	public void StickFollowsItsOwnFingerAndButtonsAttack()
	{
		Do("fight");
		// The trailing pair is a second touch point; starting at 110 100 must leave the player at
		// x 0 whatever that other point does.
		Do("touch 110 100 0.3 700 100");
		Assert.Equal(0f, player.transform.position.x);
		// A fresh "fight" resets the fighters so the second case starts from the same place.
		Do("fight");
		Do("touch 200 100 0.3 100 400");
		Assert.True(player.body.velocity.x > 0f);
		Assert.True(player.transform.position.y < 1.1f);

		for (int i = 1; i <= 4; i++)
		{
			Do("attack " + i);
			Assert.True(player.animationController.anim.parameters.ContainsKey("attack " + i));
			Do("wait 0.4");
		}
	}

	[Fact]
	public void FightersFaceTheNearestLivingFoe()
	{
		Do("fight");
		Assert.True(player.transform.localScale.x > 0f);
		Assert.True(foe.transform.localScale.x < 0f);

		// Placed at x -3, the new fighter is farther than the foe, so the target does not change
		// until it is moved to -1.5.
		FighterMainController second = Scenes.Fighter("second", -3f, 9, 8);
		Do("wait 0.1");
		Assert.Same(foe.gameObject, player.target);
		second.transform.position = new Vector3(-1.5f, 1f);
		Do("wait 0.1");
		Assert.Same(second.gameObject, player.target);
		Assert.True(player.transform.localScale.x < 0f);
		// After the flip, the first attack part's world x is -0.4, mirrored with the fighter.
		Assert.Equal(-0.4f, player.attackController.attackParts[0].transform.position.x, 3);

		// Lethal damage removes this fighter from targeting, so the player turns back to the foe.
		second.TakeDamage(1000f, 0f, new Vector3(0f, 0f), 1f);
		Do("wait 0.1");
		Assert.Same(foe.gameObject, player.target);
		Assert.True(player.transform.localScale.x > 0f);
	}

	[Fact]
	public void FoesOutOfRangeOrOffTheTargetLayersAreNotFaced()
	{
		Do("fight");
		player.target = null;
		player.stats.detectionRange = 0.4f;
		Do("wait 0.1");
		Assert.Null(player.target);
		player.stats.detectionRange = 10f;
		// The target mask is changed to one layer only, after which the foe is no longer chosen
		// even within range.
		player.targets = 1 << 8;
		Do("wait 0.1");
		Assert.Null(player.target);
	}

	[Fact]
	public void ASwingHitsTheFoeOnce()
	{
		Do("fight");
		// Regeneration is switched off so health and pain hold the exact values the hit leaves.
		foe.stats.regen = 0f;
		foe.stats.painRegen = 0f;
		Do("hold J 0.3");
		Assert.Equal(225f, foe.stats.health);
		Assert.Equal(5f, foe.stats.painIndex);
		// A single swing must register once: one hit sound, one knockback of 6.
		Assert.Equal(6f, foe.body.velocity.x, 3);
		Assert.Equal(1, Logged("player plays swing"));
		Assert.Equal(1, Logged("foe plays hit") + Logged("foe plays smack"));
		Assert.Equal(1, player.container.childCount);
		Assert.Equal(1.25f, player.container.GetChild(0).localScale.x, 3);
		Assert.InRange(player.stats.superPower, 2f, 2.5f);

		Do("hold D 0.1");
		Assert.True(player.body.velocity.x > 0f);
		Do("wait 0.3");
		Assert.True(foe.body.velocity.x < 6f);
	}

	[Fact]
	public void NoWalkingDuringAnAttack()
	{
		Do("fight");
		Do("hold J 0.05");
		Do("hold D 0.1");
		Assert.Equal(0f, player.body.velocity.x);
	}

	/// <summary>
	/// 30 damage leaves 25, so defense is 5; 3 leaves 0, never negative. With statsMultiplier 2,
	/// defense doubles to 10 (30 gives 20) and painResistance 1 becomes 2 (5 gives 3). Health 5
	/// minus 100 clamps to 0.
	/// </summary>
	[Fact]
	public void DamageAndPainAreCutByDefenseDoubledWithPower()
	{
		Do("fight");
		FighterStats s = foe.stats;
		Assert.Equal(25f, s.TakeDamage(30f));
		Assert.Equal(0f, s.TakeDamage(3f));
		s.statsMultiplier = 2f;
		s.painResistance = 1f;
		Assert.Equal(20f, s.TakeDamage(30f));
		Assert.Equal(3f, s.TakePain(5f));
		s.health = 5f;
		s.TakeDamage(100f);
		Assert.Equal(0f, s.health);
	}

	[Fact]
	public void TheSameAttackIdHitsOnceASecond()
	{
		Do("fight");
		Vector3 none = new Vector3(0f, 0f);
		// Id 7 hits for 25, a repeat within the second returns -1, and after 1.1 s it hits again.
		Assert.Equal(25f, foe.TakeDamage(30f, 0f, none, 7f));
		Assert.Equal(-1f, foe.TakeDamage(30f, 0f, none, 7f));
		Do("wait 1.1");
		Assert.Equal(25f, foe.TakeDamage(30f, 0f, none, 7f));
	}

	[Fact]
	public void PowerDoublesStatsDrainsAndEnds()
	{
		Do("fight");
		FighterStats s = player.stats;
		// The first 1000 only fills the bar; the second call activates power, capping superPower
		// at 100.
		s.AddPower(1000f);
		Assert.False(s.powerActivated);
		s.health = 100f;
		s.painIndex = 10f;
		Do("wait 1");
		Assert.InRange(s.health, 100.8f, 101.2f);
		Assert.InRange(s.painIndex, 6.7f, 7.3f);

		s.AddPower(1000f);
		Assert.True(s.powerActivated);
		Assert.Equal(100f, s.superPower);
		Assert.Equal(60f, s.GetAttack());
		s.painIndex = 100f;
		Do("wait 1");
		Assert.Equal(2f, player.animationController.anim.speed);
		// The power drains about 25 a second, so 100 runs out within the following 3.5 s, after
		// which attack and animation speed return to normal.
		Assert.InRange(s.superPower, 72f, 78f);
		Assert.InRange(s.health, 108f, 112f);
		Assert.InRange(s.painIndex, 67f, 73f);

		Do("wait 3.5");
		Assert.False(s.powerActivated);
		Assert.Equal(30f, s.GetAttack());
		Assert.Equal(1f, player.animationController.anim.speed);
	}

	[Fact]
	public void AFighterDiesSlowsTimeAndIsRemoved()
	{
		Do("fight");
		foe.stats.health = 20f;
		// Health 20 is below the 25 a swing deals, so one swing kills.
		Do("hold J 0.15");
		Assert.True(foe.isDead);
		Assert.Equal(0.1f, Time.timeScale);
		// A dead fighter rejects further damage with -1.
		Assert.Equal(-1f, foe.TakeDamage(30f, 0f, new Vector3(0f, 0f), 9f));
		Do("wait 0.4");
		Assert.Equal(0.1f, Time.timeScale);
		Do("wait 0.2");
		Assert.Equal(1f, Time.timeScale);
		Do("wait 4.3");
		// Relies on the object's bool conversion turning false once destroyed: it is still present
		// after 4.9 s of waiting, gone by 5.6 s.
		Assert.True(foe);
		Do("wait 0.7");
		Assert.False(foe);
	}
}

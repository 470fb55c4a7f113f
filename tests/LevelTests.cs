/*
 * Drives the level-select screen through typed commands and checks which levels show as locked,
 * open or starred, paging between the Easy and Hard packs, opening a level, forwarding to the next
 * one, and leaderboard reporting. Progress is stored with "save code value" before "levels" builds
 * the screen; in these tests 1 marks an open level and 2 a starred one.
 */
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : SceneTest
{
	static MasterLevelDisplay display => Program.levels.display;

	/// <summary>
	/// Entries 1 to 3 are described, so entry 0 of levelDisplay is never read.
	/// </summary>
	static string[] Slots() => new[] { 1, 2, 3 }.Select(i => Program.Describe(display.levelDisplay[i])).ToArray();

	[Fact]
	public void LevelSelectShowsAndSwapsThePacks()
	{
		Do("save Easy2 2");
		Do("levels");
		// Opening the screen unlocks Easy1 on its own; Easy3 stays locked even though Easy2 is
		// starred.
		Assert.Equal(1, PlayerPrefs.GetInt("Easy1"));
		Assert.Equal(new[] { "slot 1: level 1 open enlarge", "slot 2: level 2 open star", "slot 3: level 3 locked" }, Slots());
		Assert.Equal("Easy", display.titleText.text);
		Assert.Equal(0.8f, display.titleImage.color.g);

		Do("next");
		// The second press comes during the page change and does not take effect: the title
		// switches between 0.2 and 0.3 s, and only to Hard.
		Do("next");
		Do("wait 0.2");
		Assert.Equal("Easy", display.titleText.text);
		Do("wait 0.1");
		Assert.Equal("Hard", display.titleText.text);
		Assert.Equal(0.9f, display.titleImage.color.r);
		Assert.Equal(new[] { "slot 1: level 4 locked", "slot 2: level 5 locked", "slot 3: level 6 locked" }, Slots());
		Do("wait 0.2");
		Do("next");
		Do("wait 0.5");
		Assert.Equal("Easy", display.titleText.text);
		// Both directions wrap around the two packs.
		Do("previous");
		Do("wait 0.5");
		Assert.Equal("Hard", display.titleText.text);

		// The shown pack survives reopening the screen.
		Do("levels");
		Assert.Equal("Hard", display.titleText.text);
	}

	[Fact]
	public void PlayingAnOpenLevelKeepsItAndAsksForCharacterSelection()
	{
		Do("levels");
		// Level 2 is still locked, so no scene is requested.
		Do("play 2");
		Assert.Null(SceneManager.requested);
		Do("play 1");
		// levels[1] is level 1, matching the code Easy1.
		Assert.Same(Program.levels.packer.packs[0].levels[1], LevelSelector.selectedLevel);
		Assert.Equal("Easy1", LevelSelector.selectedLevelCode);
		Assert.Equal("Easy", LevelSelector.difficultyName);
		Assert.Equal(1, LevelSelector.currentLevel);
		Assert.Equal("Character Selection", SceneManager.requested);
	}

	[Fact]
	public void ForwardingUnlocksAndSelectsTheNextLevel()
	{
		Do("levels");
		Do("play 1");
		Do("forward true true");
		Assert.Equal(1, PlayerPrefs.GetInt("Easy2"));
		Assert.Same(Program.levels.packer.packs[0].levels[2], LevelSelector.selectedLevel);
		Assert.Equal("Easy2", LevelSelector.selectedLevelCode);
		Assert.Equal(2, LevelSelector.currentLevel);
	}

	[Fact]
	public void ForwardingCrossesPacksKeepsCompletedAndStopsAtTheEnd()
	{
		Do("levels");
		LevelSelector.selectedLevelCode = "Easy3";
		// With false as the second flag, the next level (Hard1, across packs) is unlocked but
		// Easy3 stays selected.
		Do("forward true false");
		Assert.Equal(1, PlayerPrefs.GetInt("Hard1"));
		Assert.Equal("Easy3", LevelSelector.selectedLevelCode);
		Do("save Hard1 2");
		// Hard1 already holds 2 and is not lowered to 1; level numbering continues across packs,
		// giving 4.
		Do("forward true true");
		Assert.Equal(2, PlayerPrefs.GetInt("Hard1"));
		Assert.Equal("Hard1", LevelSelector.selectedLevelCode);
		Assert.Equal("Hard", LevelSelector.difficultyName);
		Assert.Equal(4, LevelSelector.currentLevel);

		// Neither the last level nor an unknown code moves the selection or unlocks anything.
		foreach (string code in new[] { "Hard3", "Unknown" })
		{
			LevelSelector.selectedLevelCode = code;
			Do("forward true true");
			Assert.Equal(code, LevelSelector.selectedLevelCode);
			Assert.Equal(0, PlayerPrefs.GetInt("Hard2"));
		}
	}

	[Fact]
	public void TheStarTotalGoesToTheLeaderboard()
	{
		Do("save Easy1 2");
		Do("save Hard2 2");
		Do("save Hard3 1");
		Do("levels");
		PlayGamesPlatform platform = (PlayGamesPlatform)Social.Active;
		// Only levels saved as 2 count one star each: Easy1 and Hard2 give 2, Hard3 at 1 adds
		// none.
		Assert.Equal(2, Program.levels.packer.GetTotalStars());
		Do("wait 0.1");
		Assert.True(platform.localUser.authenticated);
		Assert.Equal(2, platform.scores["total stars"]);

		Do("save Easy2 2");
		Do("leaderboard");
		Assert.Equal(3, platform.scores["total stars"]);
		Assert.Equal(1, Logged("leaderboard total stars: 3"));
	}

	[Fact]
	public void ADeclinedSignInIsAskedOnceAtStartAndOnceAPress()
	{
		Do("levels");
		PlayGamesPlatform platform = (PlayGamesPlatform)Social.Active;
		((LocalUser)platform.localUser).declines = true;
		Do("wait 1");
		// A declined sign-in is asked once at start and once per leaderboard press; accepting then
		// reports the total 0.
		Assert.Equal(1, Logged("Login failed"));
		Do("leaderboard");
		Do("wait 1");
		Assert.Equal(2, Logged("Login failed"));

		((LocalUser)platform.localUser).declines = false;
		Do("leaderboard");
		Assert.Equal(1, Logged("leaderboard total stars: 0"));
	}

	[Fact]
	public void ScoresNeedSignInAndFloatsKeepTwoDecimals()
	{
		Do("levels");
		PlayGamesPlatform platform = (PlayGamesPlatform)Social.Active;
		Program.levels.gPlay.OnAddScoreToLeaderBoard(5, 0);
		Assert.Empty(platform.scores);
		Do("wait 0.2");
		Program.levels.gPlay.OnAddScoreToLeaderBoard(12.345f, 0);
		// Before sign-in the score is dropped; afterwards 12.345 is stored as 1234, two decimals
		// kept by scaling by 100.
		Assert.Equal(1234, platform.scores["total stars"]);
	}
}

using UnityEngine;

public class LeaderboardManager : MonoBehaviour {

	public GPlayManager gPlayManager;
	public LevelPacker packer;

	// Use this for initialization
	void Start () {
		// Login is retried every 0.1s until it succeeds, then the star total is submitted.
		Invoke ("CheckLogIn", 0.1f);
	}

	void RefreshHiscore() {
		SubmitIfLoggedIn ();
	}

	public void SubmitIfLoggedIn() {
		if (gPlayManager.IsLoggedIn ()) {
			gPlayManager.OnAddScoreToLeaderBoard (packer.GetTotalStars (), 0);
		}
	}

	public void OpenLeaderboard() {
		if(gPlayManager.IsLoggedIn()){
			SubmitAndOpen ();
		} else {
			gPlayManager.LogIn ();
			// Keeps asking to log in every 0.1s until logged in, then opens the board.
			Invoke ("OpenLeaderboard", 0.1f);
		}
	}

	void SubmitAndOpen() {
		gPlayManager.OnAddScoreToLeaderBoard (packer.GetTotalStars (), 0);
		gPlayManager.OnShowLeaderBoard ();
	}

	void CheckLogIn()
	{
		if(gPlayManager.IsLoggedIn()){
			gPlayManager.OnAddScoreToLeaderBoard (packer.GetTotalStars (), 0);
		} else {
			gPlayManager.LogIn ();

			Invoke ("CheckLogIn", 0.1f);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}

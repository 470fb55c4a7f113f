using UnityEngine;

public class LeaderboardManager : MonoBehaviour {

	public GPlayManager gPlayManager;
	public LevelPacker packer;

	// Use this for initialization
	void Start () {
		// Login is asked for once, 0.1s after start; once it succeeds, the star total is submitted.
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
			// Asks once to log in, and opens the board once that succeeds.
			gPlayManager.LogIn (SubmitAndOpen);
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
			gPlayManager.LogIn (SubmitIfLoggedIn);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}

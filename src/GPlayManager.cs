/*
 * Wraps Google Play Games sign-in and leaderboards behind Unity's Social API. Start makes Play
 * Games the active social platform, and the other methods then go through Social to sign in,
 * report scores, show the leaderboard screen and sign out. Scores are sent to a leaderboard picked
 * by index from the leaderboard list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GPlayManager : MonoBehaviour
{
    /// <summary>
    /// Leaderboard IDs; the index passed to OnAddScoreToLeaderBoard selects one.
    /// </summary>
    public List<string> leaderboard;

    // Use this for initialization
    void Start()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public void LogIn(System.Action onLoggedIn = null)
    {
        // onLoggedIn runs only after a successful sign-in; a failure is just logged.
        Social.localUser.Authenticate(success => 
        {
            if (success)
            {
                Debug.Log("Login Sucess");
                if (onLoggedIn != null)
                    onLoggedIn();
            }
            else
            {
                Debug.Log("Login failed");
            }
        });
    }

    public bool IsLoggedIn()
    {
        return Social.localUser.authenticated;
    }

    public void OnShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }

    public void OnAddScoreToLeaderBoard(int score, int leaderboardIndex)
    {
        // Scores reported while signed out are dropped without a log.
        if(Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboard[leaderboardIndex], success =>
            {
                if (success)
                {
                    Debug.Log("Update Score Success");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }

    public void OnAddScoreToLeaderBoard(float score, int leaderboardIndex)
    {
        if (Social.localUser.authenticated)
        {
            // Stores the float as hundredths, truncated by the cast: 2.5 is reported as 250.
            Social.ReportScore((long)(score * 100), leaderboard[leaderboardIndex], success =>
            {
                if (success)
                {
                    Debug.Log("Update Score Success");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }

    public void OnLogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }
}

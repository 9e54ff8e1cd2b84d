/*
 * Signs the local user in through Unity's Social API when the object starts and logs the outcome;
 * ReportScore sends a score to the named leaderboard and logs whether the platform accepted it.
 */
using UnityEngine;

public class GameCenter : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    // Process the authentication result
    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("Authenticated, checking achievements");
        }
        else
            Debug.Log("Failed to authenticate");
    }

    public void ReportScore(long score, string leaderboardID)
    {
        Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
        Social.ReportScore(score, leaderboardID, success => {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });

    }   
}

/*
 * Sets up Google Play Games as the Social backend and keeps a single instance across scenes. At
 * startup it signs in silently only if a sign-in has been tried before, tracked by a PlayerPrefs
 * flag. Scores are reported only when signed in. Opening the leaderboard signs in first if needed.
 * With no network, both sign-in and the leaderboard show the WarningGUI object instead.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class Leaderboard : MonoBehaviour
{


    private static readonly PlayGamesClientConfiguration ClientConfiguration = new PlayGamesClientConfiguration.
                Builder()
                .Build();



    //singleton
    public static Leaderboard instance;

    protected bool isLogged;




    void Awake()
    {

        // A copy created by a later scene load is destroyed, and the first instance stays.
        if (instance != null)
        {
            Destroy(gameObject);

        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;

            // The platform must be configured and activated before any Social call, so that those
            // calls go through Play Games.
            PlayGamesPlatform.InitializeInstance(ClientConfiguration);

            PlayGamesPlatform.Activate();


            if (PlayerPrefs.HasKey("LeaderboardLogin"))
            {
                if (!Social.localUser.authenticated)
                {
                    AuthenticateToGameCenter();
                }

            }

        }

    }// fin del awake



    void AuthenticateToGameCenter()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // This needs a scene object named GUIs with a child WarningGUI. Otherwise Find returns
            // null and the next access throws.
            GameObject.Find("GUIs").transform.Find("WarningGUI").gameObject.SetActive(true);
            Debug.Log("Error. Check internet connection!");
            return;
        }


        Social.localUser.Authenticate((bool success) =>
        {

            // The flag is saved whether sign-in succeeded or failed, so later launches retry the
            // sign-in silently.
            PlayerPrefs.SetInt("LeaderboardLogin", 1);
            PlayerPrefs.Save();

            if (success)
            {
                Debug.Log("Authentication successful");

            }
            else
            {
                Debug.Log("Authentication failed");


            }
        });
    }



    public void ReportScore(long score)
    {
        try
        {
            // When not signed in, the score is dropped without being stored for later.
            if (Social.localUser.authenticated)
            {
                string myLeaderboardID = "YOUR_LEADERBOARD_ID";


                Social.ReportScore(score, myLeaderboardID, success =>
                   {
                       if (success)
                       {
                           Debug.Log("Reported score successfully");
                       }
                       else
                       {
                           Debug.Log("Failed to report score");
                       }

                       Debug.Log("New Score:\t" + score);

                   });
            }
        }
        catch
        {
        }




    }


    public void ShowLeaderboard()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameObject.Find("GUIs").transform.Find("WarningGUI").gameObject.SetActive(true);
            Debug.Log("Error. Check internet connection!");
            return;
        }

        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();

        }
        else
        {

            // This only signs in. The leaderboard opens on a later call once authenticated.
            AuthenticateToGameCenter();
        }


    }



}

using UnityEngine;

public class ScoreHandler : MonoBehaviour
{
    public static ScoreHandler instance;

    // A new game starts at 1, so a game that has been played has a score above 1.
    public int score = 1;

    void Awake()
    {
        instance = this;
    }

    public void reset()
    {
        score = 1;
    }

    /// <summary>
    /// Adds collected points to the total kept under "CollectedCrown".
    /// </summary>
    public void increaseSpecialPoints(int points)
    {
        PlayerPrefs.SetInt("CollectedCrown", PlayerPrefs.GetInt("CollectedCrown") + points);
        PlayerPrefs.Save();
    }
}

using UnityEngine;

public class BestScore : MonoBehaviour
{
    public static BestScore Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Keeps the higher of the score and the saved "BestScore", which LoadBestScore shows.
    /// </summary>
    public void SaveRecords(int score)
    {
        if (score > PlayerPrefs.GetInt("BestScore", 0))
        {
            PlayerPrefs.SetInt("BestScore", score);
            PlayerPrefs.Save();
        }
    }
}

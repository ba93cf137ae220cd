/*
 * Tracks challenge coins in a static score that all instances share and that Start resets. Update
 * redraws the count every frame and calls WinCH once the score reaches maxScore, clamping it
 * there.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreChallenge : MonoBehaviour
{
    public int level;

    public static float score;
    public float maxScore;
    public Text scoreText;
   
    void Start()
    {
        score = 0;
        scoreText.text = "Coins:" + ((int) score).ToString();
    }

    void Update()
    {
        scoreText.text = "Coins:" + ((int) score).ToString();
        GoToNext();
    }
    
    public void KillCH()
    {
        ScoreChallenge.score = ScoreChallenge.score + 1;
    }

    private void GoToNext()
    {
        if (ScoreChallenge.score >= maxScore)
        {
            ScoreChallenge.score = maxScore;
            Camera.main.GetComponent<PanelCreate>().WinCH();
        }
    }
}

/*
 * Counts kills toward a level target and triggers the win when the target is reached. Start picks
 * maxScore from the scene mode. Kill adds points, flashes the panel and refreshes the text, and
 * GoToNext clears all enemies and opens the win panel once the target is met. Challenge scenes
 * show the count without a target.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public int score;
    [SerializeField] private int maxScore;
    public Text scoreText;
    private GameObject challenge;
    private GameObject boss;
    private GameObject training;
    


    
    
    private GlobalWinDestroyer globalWinDestroyer;
    private Image scoreImage;
    [SerializeField] private Color defaultColor;
    [SerializeField] private Color blinkColor;
    

    void Start()
    {
        scoreImage = GetComponent<Image>();
        scoreImage.color = defaultColor;
        challenge = GameObject.Find("Challenge");
        boss = GameObject.Find("BossLevel");
        training = GameObject.Find("Teacher");
        score = 0;
        if (training)
        {
            maxScore = 10;
        }
        else if (boss)
        {
            maxScore = 9999999;
        }
        else
        {
            // Normal levels need 19 kills per build index: index 3 gives 45 + 12 = 57.
            maxScore = ((SceneManager.GetActiveScene().buildIndex*15) + (SceneManager.GetActiveScene().buildIndex*4));
        }

        // This is checked after the level branch, so a Challenge object overrides any target with
        // the large cap.
        if (challenge)
        {
            maxScore = 9999999;
            scoreText.text = TranslatedInternalText.newText[7] + score.ToString();
        }
        else
        {
            scoreText.text = TranslatedInternalText.newText[8] + score.ToString() + "/" + maxScore.ToString();
        }
        
        
        globalWinDestroyer = Camera.main.GetComponent<GlobalWinDestroyer>();
    }

    public void Kill(int addscore)
    {
        score = score + addscore;
        StartCoroutine(Blinking());
        if (challenge)
        {
            scoreText.text = TranslatedInternalText.newText[7] + score.ToString();
        }
        else
        {
            scoreText.text = TranslatedInternalText.newText[8] + score.ToString() + "/" + maxScore.ToString();
        }
        GoToNext();
    }

    public void GoToNext()
    {
        if (score >= maxScore)
        {
            globalWinDestroyer.GlobalEnemyDestructor();
            // Clamping makes the text show exactly maxScore even if a kill worth several points
            // went past it.
            score = maxScore;
            scoreText.text = TranslatedInternalText.newText[8] + score.ToString() + "/" + maxScore.ToString();
            Camera.main.GetComponent<PanelCreate>().Win(1);
        }
    }

    private IEnumerator Blinking()
    {
        // Boss levels skip the flash, and the coroutine ends at once.
        if (!boss)
        {
            scoreImage.color = blinkColor;
            yield return new WaitForSeconds(0.1f);
            scoreImage.color = defaultColor;
        }
    }

    /// <summary>
    /// Forces the same win path whatever the current score is.
    /// </summary>
    public void CHEATWin()
    {
        globalWinDestroyer.GlobalEnemyDestructor();
        score = maxScore;
        scoreText.text = TranslatedInternalText.newText[8] + score.ToString() + "/" + maxScore.ToString();
        Camera.main.GetComponent<PanelCreate>().Win(1);
    }
}

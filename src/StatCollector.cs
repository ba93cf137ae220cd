/*
 * Keeps click, hit and destroyed-enemy counts and the best challenge result, loaded from
 * PlayerPrefs in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StatCollector : MonoBehaviour
{
    private int clickCounter;
    private int hitCounter;
    private int destroyEnemiesCounter;
    private int challengeMax;
    private int newChallRecord;

    /// <summary>
    /// Holds whatever Find("Teacher") returned; when null, SaveStat writes the counters.
    /// </summary>
    private GameObject trainingStatExeption;
    public GameObject newRecordDetected;

    void Start()
    {
        trainingStatExeption = GameObject.Find("Teacher");

        clickCounter = PlayerPrefs.GetInt("ClickCounter");

        hitCounter = PlayerPrefs.GetInt("HitCounter");
        destroyEnemiesCounter = PlayerPrefs.GetInt("DestroyedEnemiesCounter");
        challengeMax = PlayerPrefs.GetInt("ChallengeMax");
    }

    /// <summary>
    /// The Add methods change only the in-memory counts; nothing is written until SaveStat.
    /// </summary>
    public void AddClickCount(int addClick)
    {
        clickCounter += addClick;
    }

    public void AddHitCount(int addHit)
    {
        hitCounter += addHit;
    }

    public void AddDestroyCount(int addDestroy)
    {
        destroyEnemiesCounter += addDestroy;
    }

    /// <summary>
    /// Writes the best result at once, showing newRecordDetected only when the new result is
    /// strictly greater; a tie keeps the old value. challengeMax itself is not updated, so each
    /// call compares against the value read in Start.
    /// </summary>
    public void ChallengeMaxCompare(int newChallengeResult)
    {
        if(newChallengeResult > challengeMax)
        {
            newRecordDetected.SetActive(true);
            newChallRecord = newChallengeResult;
        }
        else
        {
            newRecordDetected.SetActive(false);
            newChallRecord = challengeMax;
        }
        PlayerPrefs.SetInt("ChallengeMax", newChallRecord);
    }

    public void SaveStat()
    {
        // Uses Unity's object-to-bool conversion, so the counters are saved only when no "Teacher"
        // object was found in Start.
        if(trainingStatExeption == false)
        {
            PlayerPrefs.SetInt("ClickCounter", clickCounter);
            PlayerPrefs.SetInt("HitCounter", hitCounter);
            PlayerPrefs.SetInt("DestroyedEnemiesCounter", destroyEnemiesCounter);
        }
    }
}

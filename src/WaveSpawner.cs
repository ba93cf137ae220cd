/*
 * Spawns enemies wave by wave: Update keeps polling SpawnWave, which schedules one random enemy at
 * a random spawn point every setSpawnInterval seconds until the wave's count reaches zero. Once no
 * Enemy-tagged object remains and another wave exists, it shows the next wave's name, blocks input
 * and fires the WaveComplete animation; SpawnNextWave then advances the index, re-enables spawning
 * and raises the speed factor.
 */
using UnityEngine.UI;
using UnityEngine;

public class WaveSpawner : MonoBehaviour {

    public Wave[] waves;

    public Transform[] spawnPoints;

    public Animator animator;

    public Text waveName;

    public GameObject launchSound, countdownSound;

    private Wave currentWave;

    private int currentWaveNumber;

    [SerializeField]
    private float nextSpawnTime;

    /// <summary>
    /// canSpawn gates scheduling for the current wave; canAnimate is set when its count runs out
    /// and cleared after the completion sequence so it plays once.
    /// </summary>
    private bool canSpawn = true, canAnimate;

    public GameObject blockingPanel;

    public Text waveNumber;

    public Text enemyCounter;

    public float enemySpeedCorrector; 

    string translatedName;

    public void Start()
    {
        int languageIndex = PlayerPrefs.GetInt("LanguageIndex");

        if (languageIndex == 0 || languageIndex == 1)
        {
            translatedName = "Wave - ";
        }
        else
        {
            translatedName = "Волна - ";
        }

        // Each later wave adds 0.05, so the fourth wave runs at 1.15.
        enemySpeedCorrector = 1.0f;
    }

    void Update ()
    {
        currentWave = waves[currentWaveNumber];
        SpawnWave();
        GameObject[] totalEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        waveNumber.text = TranslatedInternalText.newText[9] + (currentWaveNumber + 1).ToString();
        enemyCounter.text = TranslatedInternalText.newText[10] + currentWave.noOfEnemies.ToString();

        if (totalEnemies.Length < 1 && currentWaveNumber + 1 != waves.Length && canAnimate == true && GlobalWinDestroyer.isGlobalDestroyer == false)
        {         
            // currentWaveNumber is zero-based, so finishing index 0 announces Wave - 2 while the
            // counter shows WAVE: 1.
            waveName.text = (translatedName + (currentWaveNumber + 2).ToString());
            blockingPanel.SetActive(true);
            animator.SetTrigger("WaveComplete");            
            canAnimate = false;
            Instantiate(countdownSound, transform.position, Quaternion.identity);
        }   
    }

    private void SpawnNextWave()
    {
        currentWaveNumber++;
        canSpawn = true;
        enemySpeedCorrector += 0.05f;
        blockingPanel.SetActive(false);
    }

    private void SpawnWave()
    {
        if (canSpawn == true && nextSpawnTime < Time.time)
        {
            Invoke("EnemyInstantiation", 0.3f);
            nextSpawnTime = Time.time + currentWave.setSpawnInterval;                   //разделен, чтобы момент спавна не зависел от задержки
        }

    }

    private void EnemyInstantiation()
    {
        GameObject randomEnemy = currentWave.typeOfEnemies[Random.Range(0, currentWave.typeOfEnemies.Length)];
        Transform randomSpawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
        Instantiate(randomEnemy, randomSpawnPoint.position, Quaternion.identity);
        Instantiate(launchSound, transform.position, Quaternion.identity);
        // currentWave references the element in waves, so the decrement changes that stored Wave,
        // which the counter text then shows.
        currentWave.noOfEnemies--;

        if (currentWave.noOfEnemies < 1)
        {
            currentWave.noOfEnemies = 0;
            canSpawn = false;
            canAnimate = true;
        }
    }

}

/*
 * Spawns random fireworks at random spots with a randomly pitched sound. Two paths trigger a
 * spawn: an InvokeRepeating schedule set in Awake, and a countdown in Update that uses unscaled
 * time and is re-rolled between 0.4 and 0.7 seconds.
 */
using UnityEngine;

public class FireWorks : MonoBehaviour
{
    public GameObject[] fireWorks;
    private AudioSource fwAudioSource;
    public int fwIndex;
    public float spawnTimer;
    public float spawnPosX;
    public float spawnPosY;

    // Start is called before the first frame update
    void Start()
    {
        fwAudioSource = GetComponent<AudioSource>();
    }

    private void Awake()
    {
        InvokeRepeating("FWGenerator", 0.5f, spawnTimer);
        
    }

    // Update is called once per frame
    void Update()
    {
        fwIndex = Random.Range(0, fireWorks.Length);
        // Integer overloads give x from -8 to 7 and y from 0 to 4.
        spawnPosX = Random.Range(-8, 8);
        spawnPosY = Random.Range(0, 5);
        // Moves the chosen array entry itself, so FWGenerator spawns its copy at that point.
        fireWorks[fwIndex].transform.position = new Vector2(spawnPosX, spawnPosY);
        fwAudioSource.pitch = Random.Range(0.4f, 0.8f);

        if (spawnTimer < 0)
        {
            FWGenerator();
            spawnTimer = Random.Range(0.4f, 0.7f);
        }
        else
        {
            spawnTimer -= Time.unscaledDeltaTime;
        }

    }

    private void FWGenerator()
    {
        Instantiate(fireWorks[fwIndex], fireWorks[fwIndex].transform.position, Quaternion.identity);
        fwAudioSource.Play();
    }
}

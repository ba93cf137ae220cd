/*
 * Launches a projectile from the door's position on a repeating timer whose interval shrinks on
 * later scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Enemy : MonoBehaviour
{
    public GameObject projectile;
    public GameObject door;
    public GameObject LaunchSound;

    private float timer;
    public float setTimer;

    private int sceneBuidIndex;

    void Start()
    {
        sceneBuidIndex = SceneManager.GetActiveScene().buildIndex;
        // The interval is setTimer / buildIndex + 1.5, so 6 on scene 3 gives 3.5 seconds. On scene
        // 0 the float division gives infinity, and nothing launches.
        setTimer = setTimer / sceneBuidIndex + 1.5f;
        timer = setTimer;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer <= 0)
        {
            Launch();
            // Other scripts may change setTimer; the new value applies from the next reset.
            timer = setTimer;
        }
        else
        {
            timer -= Time.deltaTime;
        }

    }

    void Launch()
    {
        try
        {
            Instantiate(projectile, door.transform.position, Quaternion.identity);
            Instantiate(LaunchSound, transform.position, Quaternion.identity);
        }
        catch
        {
            projectile = null;//Avoid to launch rocket from Boss5
        }
    }
}

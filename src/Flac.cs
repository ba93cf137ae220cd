/*
 * Turns a gun toward aim with up to three degrees of jitter and fires shells in bursts. It shoots
 * every 0.2 seconds while timerQue is positive, then pauses while timerQue runs negative.
 */
using UnityEngine;

public class Flac : MonoBehaviour
{
    public GameObject flacShell;
    public GameObject flacShellsound;
    public GameObject aim;
    public float timerBetweenShots = 0.2f;
    public float timerQue = 4f;
    private SpriteRenderer splashColor;
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 direction = aim.transform.position - transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.Euler(0, 0, angle + Random.Range(-3f, 3f));

        if (timerQue > 0)
        {
            timerQue -= Time.deltaTime;
            if (timerBetweenShots < 0)
            {
                FlacFire();
                timerBetweenShots = 0.2f;
            }
            else
            {
                timerBetweenShots -= Time.deltaTime;
            }
        }
        else
        {
            timerQue -= Time.deltaTime;
            // The threshold is drawn again every frame between -4 and -1.5, so the pause ends
            // somewhere in that range below zero, and then a new burst of 1.5 to 4 seconds begins.
            if (timerQue < Random.Range(-1.5f, -4))
            {
                timerQue = Random.Range(1.5f, 4f); ;
            }
        } 
    }

    private void FlacFire()
    {
        Instantiate(flacShell, transform.position, transform.rotation);
        Instantiate(flacShellsound, transform.position, Quaternion.identity);
    }
}

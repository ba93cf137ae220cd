/*
 * Moves the boss by easing it toward random points, pausing near each point before it picks the
 * next one with a whoosh sound. It also toggles BossInSafe every frame from the Freeze state.
 * BossFallingProcess stops it through DisableMovement.
 */
using UnityEngine;

public class BossSmoothMovement : MonoBehaviour
{
    public float speed;
    private float randomX;
    private float randomY;
    private float pointRangeX = 6.5f;
    private float pointMaxY = 4f;
    private float pointMinY = 1f;
    private Vector3 randomSpot;

    public GameObject whooshSound;

    private double waitTime;
    public double startWaitTime;

    public GameObject sceneMusicOn;

    private bool isFreezeON;
    private BossInSafe bossInSafe;
    // Start is called before the first frame update
    void Start()
    {
        sceneMusicOn.GetComponent<AudioSource>().Play();
        waitTime = startWaitTime;
        randomSpot = new Vector3(0, 1, 0);
        isFreezeON = FindObjectOfType<Freeze>().freezeON;
        bossInSafe = GetComponent<BossInSafe>();
    }

    // Update is called once per frame
    void Update()
    {
        if (FindObjectOfType<Freeze>().freezeON == true)
        {
            bossInSafe.inSafe();
        }
        else
        {
            bossInSafe.outSafe();
        }


        // New candidate coordinates are drawn every frame but are used only when a new target is
        // chosen.
        randomX = Random.Range(-pointRangeX, pointRangeX);
        randomY = Random.Range(pointMaxY, pointMinY);

        // Pins the rotation to identity every frame, which stops any spin.
        transform.rotation = Quaternion.identity;

        // Exact equality is rare once the boss is moving; the distance check below does the
        // regular retargeting.
        if (transform.position == randomSpot)
        {
            randomSpot = new Vector3(randomX, randomY, 0f);
        }

        // Lerp covers a fixed fraction of the remaining gap each frame; at speed 2 and 60 fps that
        // is about 3% of the gap, so the boss slows as it arrives.
        transform.position = Vector3.Lerp(transform.position, randomSpot, speed * Time.deltaTime);

        if (Vector2.Distance(transform.position, randomSpot) < 2f)
        {
            if (waitTime <= 0)
            {
                Instantiate(whooshSound, transform.position, Quaternion.identity);
                randomSpot = new Vector3(randomX, randomY, 0f);
                waitTime = startWaitTime;

            }
            else
            {
                // The wait drains 1.5 times faster than game time, so a startWaitTime of 3 lasts 2
                // seconds.
                waitTime -= Time.deltaTime * 1.5;
            }
        }


    }

    public void DisableMovement()
    {
        enabled = false;
    }
}

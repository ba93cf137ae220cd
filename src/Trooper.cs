/*
 * An enemy trooper that appears at a random spawn point on either side and, depending on what its
 * trigger touches, is swapped for a falling or a firing variant. A Click hit spawns the falling
 * prefab with effects and credits score and stats, a Trap hit does the same without credit, and
 * touching Ground replaces it with the firing prefab.
 */
using UnityEngine;

public class Trooper : MonoBehaviour
{
    protected GameObject boss;

    private int spawnZoneX1;
    private int spawnZoneX2;

    private int spawnZoneY = 6;

    private int[] positionArray = new int[2];

    private int spawnPosition;

    public GameObject trooperFireMode, trooperFallingMode;
    private Transform player;

    public GameObject cutParticles, cutSound, trooperFallingSound;

    private Score score;

    StatCollector addStat;

	void Start ()
    {
        boss = GameObject.Find("BossLevel");
        score = FindObjectOfType<Score>();
        addStat = FindObjectOfType<StatCollector>();

        // Integer Range excludes the max, so x is -8..-4 on the left or 3..7 on the right.
        spawnZoneX1 = Random.Range(-8, -3);
        spawnZoneX2 = Random.Range(3, 8);

        positionArray[0] = spawnZoneX1;
        positionArray[1] = spawnZoneX2;

        // Yields 0 or 1 with equal odds, choosing the left or right zone at height 6.
        spawnPosition = Random.Range(0, positionArray.Length);

        if (spawnPosition == 0)
        {
            transform.position = new Vector3(spawnZoneX1, spawnZoneY, 0);
        }

        if (spawnPosition == 1)
        {
            transform.position = new Vector3(spawnZoneX2, spawnZoneY, 0);
        }

        player = GameObject.FindGameObjectWithTag("Trap").transform;
        Vector3 v_diff = (player.transform.position - transform.position);
        float atan2 = Mathf.Atan2(v_diff.z, v_diff.x);
        transform.rotation = Quaternion.Euler(0f, atan2 * Mathf.Rad2Deg, 0f);
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Click"))
        {
            Instantiate(trooperFallingMode, transform.position, transform.rotation);
            Instantiate (cutParticles, transform.position, transform.rotation);
            Instantiate(cutSound, transform.position, transform.rotation);
            Instantiate(trooperFallingSound, transform.position, transform.rotation);

            // Only the click kill counts toward score and stats.
            score.Kill(1);

            addStat.AddDestroyCount(1);

            Destroy(gameObject);

        }
        if (other.CompareTag("Trap"))
        {
            // Unity defers Destroy to the end of the frame, so the Instantiate calls after it
            // still read this transform.
            Destroy(gameObject);
            Instantiate(trooperFallingMode, transform.position, trooperFallingMode.transform.rotation);
            Instantiate(cutParticles, transform.position, transform.rotation);
            Instantiate(cutSound, transform.position, transform.rotation);
            Instantiate(trooperFallingSound, transform.position, transform.rotation);
        }

        if (other.CompareTag("Ground"))
        {
            Destroy(gameObject);
            Instantiate(trooperFireMode, transform.position, transform.rotation);
        }

    }

}

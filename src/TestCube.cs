/*
 * Moves this object along the waypoints, and after the last one activates boss1 and destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestCube : MonoBehaviour
{
    public int i = -1;
    public GameObject boss1;
    public GameObject[] points; //array of waipoints objects
    public GameObject boss1IntroRacedSound;

    public float speed;

    private float timer;
    public float setTimer;

    private void Start()
    {
        transform.position = points[0].transform.position; //start pos
        i = 0;
        timer = setTimer;
    }

    private void Update()
    {
        timer -= Time.deltaTime;

        // MoveTowards steps at most speed units each frame, so the pace depends on frame rate.
        transform.position = Vector2.MoveTowards(transform.position, points[i].transform.position, speed); //coord, coord, spd

        // Every setTimer seconds the target moves to the next waypoint. For example, with 4 points
        // and setTimer 2, the target goes 0→1 at 2 s with a sound, 1→2 at 4 s, and 2→3 at 6 s with
        // a sound; at 8 s, with i at 3, boss1 is enabled and this object is destroyed.
        while (timer < 0)
        {
            timer = setTimer;
            if (i == points.Length - 1)
            {
                boss1.SetActive(true);
                Destroy(gameObject);
            }
            if (i == 0 || i == 2 || i == 4)
            {
                Instantiate(boss1IntroRacedSound, transform.position, Quaternion.identity);
            }
            i++;
        }
    }
}

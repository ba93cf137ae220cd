/*
 * Moves an attack spawner along y = 6 from -pointX to pointX at 50 units per second while go is
 * set, firing rocketType every setTimer seconds.
 */
using UnityEngine;

public class Boss2AttackManager : MonoBehaviour
{
    public GameObject rocketType;
    public float pointX;
    private Vector2 startPos;
    private Vector2 finishPos;
    private float speed = 50f;
    public bool go;
    [SerializeField] private float timer;
    public float setTimer;

    private void Start()
    {
        startPos = new Vector2(-pointX, 6f);
        finishPos = new Vector2(pointX, 6f);
        transform.position = startPos;
        timer = setTimer;
    }

    private void Update()
    {
        if (go)
        {
            transform.position = Vector2.MoveTowards(transform.position, finishPos, speed * Time.deltaTime);
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                timer = setTimer;
                Instantiate(rocketType, transform.position, transform.rotation);
            }
        }

        // MoveTowards lands exactly on the target, so this holds on the arrival frame. The spawner
        // then resets, and Boss2Movement sets go again for the next pass.
        if (transform.position.x == finishPos.x)
        {
            go = false;
            transform.position = startPos;
            timer = setTimer;
        }
    }
}

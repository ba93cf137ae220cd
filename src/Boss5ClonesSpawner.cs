/*
 * Every setTimer seconds, counting from Start, spawns a Boss 5 clone at the door and a launch
 * sound at the spawner.
 */
using UnityEngine;

public class Boss5ClonesSpawner : MonoBehaviour
{
    public GameObject boss5Clone;
    public GameObject door;
    private float timer;
    public float setTimer;
    public GameObject LaunchSound;

    private void Start()
    {
        timer = setTimer;
    }
    
    private void Update()
    {
        // The timer resets only after a launch, so with setTimer at 0 a clone spawns every frame.
        if (timer <= 0)
        {
            Launch();
            timer = setTimer;
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
    
    private void Launch()
    {
        Instantiate(boss5Clone, door.transform.position, Quaternion.identity);
        Instantiate(LaunchSound, transform.position, Quaternion.identity);
    }
}

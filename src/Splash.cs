/*
 * Spawns a splash effect and its sound together at a random point every setTimer seconds, counting
 * down in Update.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
    [SerializeField] GameObject splashEff;
    [SerializeField] GameObject lightningSplashSound;

    private float RandX;
    private float RandY;
    private Vector2 whereToSpawn;

    public float setTimer;
    private float timer;


    void Start()
    {
        timer = setTimer;
    }

    void Update()
    {
        // A setTimer of 0 or less makes this fire every frame.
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
        // The spawn x is between -8 and 8 and y between -1 and 3.1, in world units.
        RandX = Random.Range(-8.0f, 8.0f);
        RandY = Random.Range(-1.0f, 3.1f);
        whereToSpawn = new Vector2(RandX, RandY);
        Instantiate(splashEff, whereToSpawn, Quaternion.identity);
        Instantiate(lightningSplashSound, whereToSpawn, Quaternion.identity);
    }
}

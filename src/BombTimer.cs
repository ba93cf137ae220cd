/*
 * Drops the projectile and a sound at this position each time the countdown runs out.
 */
using UnityEngine;

public class BombTimer : MonoBehaviour
{
    public GameObject dropSound;
    [SerializeField] private float reloadingTime;
    [SerializeField] private float startReloadingTime;
    public GameObject projectile;

    private void Update()
    {
        // A new delay between 0.1 and 0.8 seconds is drawn every frame, so the next wait is the
        // value drawn on the launch frame.
        startReloadingTime = UnityEngine.Random.Range(0.1f, 0.8f);
        if (reloadingTime <= 0)
        {
            Launch();
        }
        else
        {
            reloadingTime -= Time.deltaTime;
        }
    }

    private void Launch()
    {
        Instantiate(projectile, transform.position, projectile.transform.rotation);
        reloadingTime = startReloadingTime;
        Instantiate(dropSound, transform.position, Quaternion.identity);
    }
}

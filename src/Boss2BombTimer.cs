/*
 * Drops the projectile and dropSound over and over, at the interval set in the inspector as
 * reloadingTime.
 */
using UnityEngine;

public class Boss2BombTimer : MonoBehaviour
{
    public GameObject dropSound;
    [SerializeField] private float reloadingTime;
    [SerializeField] private float startReloadingTime;
    public GameObject projectile;

    public void Start()
    {
        // The starting reloadingTime is kept as the interval, so the first drop and each later one
        // wait the same time.
        startReloadingTime = reloadingTime;
    }

    private void Update()
    {
        if (reloadingTime <= 0)
        {
            Launch();
            // Launch has just set reloadingTime from startReloadingTime, so this leaves the
            // interval unchanged.
            startReloadingTime = reloadingTime;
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

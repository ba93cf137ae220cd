/*
 * Moves this object to a random point and spawns the particle prefab there each time Spawn is
 * called.
 */
using UnityEngine;

public class FireSpawner : MonoBehaviour
{
    private float borderY = 4f;
    private float borderX = 2f;

    private float spawnPosX;
    private float spawnPosY;

    public GameObject particle;

    public void Spawn ()
    {
        // With float bounds x lands in [-2, 2] and y in [0, 4].
        spawnPosX = Random.Range(-borderX, borderX);
        spawnPosY = Random.Range(0, borderY);
        gameObject.transform.position = new Vector3(spawnPosX, spawnPosY, 0);
        Instantiate(particle, transform.position, transform.rotation);
    }

	private void Update ()
    {
    }
}

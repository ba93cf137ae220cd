/*
 * Spins the boss about its local z axis at 1000 degrees per second for one second and enables the
 * Boss5ClonesSpawner on the same object for that time. The state is published in the static
 * isSphereModeOn.
 */
using UnityEngine;

public class Boss5SphereMode : MonoBehaviour
{
    private int bossRotationSpeed;
    private Boss5ClonesSpawner clones;
    public static bool isSphereModeOn;
    // Start is called before the first frame update
    void Start()
    {
        bossRotationSpeed = 0;
        clones = GetComponent<Boss5ClonesSpawner>();
        // Clones spawn only during sphere mode.
        clones.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward * bossRotationSpeed * Time.deltaTime, Space.Self);
    }

    public void SphereModeON()
    {
        isSphereModeOn = true;
        bossRotationSpeed = 1000;
        clones.enabled = true;
        Invoke("SphereModeOFF", 1f);
    }

    public void SphereModeOFF()
    {
        isSphereModeOn = false;
        bossRotationSpeed = 0;
        clones.enabled = false;
    }
}

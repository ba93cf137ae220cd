/*
 * Spawns a damage effect and sound at this object's position when a trigger collider tagged
 * "Click" or "Trap" enters it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shot : MonoBehaviour
{
    public GameObject damageEffect;
    public GameObject damageSound;

    private void OnTriggerEnter2D(Collider2D other)
    {

        // Both tags share MissExp, so either one produces the same effect and sound.
        if (other.CompareTag("Click"))
        {
            MissExp();
        }

        if (other.CompareTag("Trap"))
        {
            MissExp();
        }
    }

    private void MissExp()
    {
        Instantiate(damageEffect, transform.position, Quaternion.identity);
        Instantiate(damageSound, transform.position, Quaternion.identity);
    }
}

/*
 * Falling trooper that spins by rotationSpeed degrees each physics step, replacing the base
 * FixedUpdate, and removes itself with a sound on hitting Ground.
 */
using UnityEngine;

public class TrooperFalling : Projectile
{
    public int rotationSpeed;

    public GameObject trooperGroundHitSound;

    public override void FixedUpdate()
    {
        transform.Rotate(new Vector3(0, 0, - rotationSpeed));
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Ground"))
        {
            DestroyProjectile();
            Instantiate(trooperGroundHitSound);
        }
    }
}

/*
 * Overrides FixedUpdate so the bomb only spins, -0.6 degrees about z each physics step.
 */
using UnityEngine;

public class Bomb : Projectile
{
    public override void FixedUpdate()
    {
        transform.Rotate(new Vector3(0f, 0f, -0.6f));
    }
}

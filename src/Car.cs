/*
 * A projectile that starts at a fixed spot on the right side and slides left on each physics step.
 */
using UnityEngine;

public class Car : Projectile
{
    public override void Awake()
    {
        transform.position = new Vector3(12, -2.44f, 0);
        harm = FindObjectOfType<HeroStat>();
        score = FindObjectOfType<Score>();
    }
    public override void FixedUpdate()
    {
        MoveToBase();
    }
    void MoveToBase()
    {
        // Moves projectileSpeed units per FixedUpdate call, with no scaling by the frame time.
        transform.Translate(new Vector3(-projectileSpeed, 0, 0));
    }
}

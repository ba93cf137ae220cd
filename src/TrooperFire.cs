/*
 * Grounded trooper that fires a shell and sound from its barrel every two seconds; its empty
 * FixedUpdate override replaces the base FixedUpdate with nothing.
 */
using UnityEngine;

public class TrooperFire : Projectile
{
    float fireTimer = 2f;

    public GameObject trooperShell, trooperFireSound;

    public GameObject barell;

    public override void FixedUpdate()
    {
    }

    private void Update()
    {
        fireTimer -= 1.0f * Time.deltaTime;

        if (fireTimer <= 0)
        {
            TrooperMakeShot();
        }
    }

    private void TrooperMakeShot()
    {
        Instantiate(trooperShell, barell.transform.position, transform.rotation);
        Instantiate(trooperFireSound, barell.transform.position, transform.rotation);
        fireTimer = 2f;
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {

        if (other.CompareTag("Trap")) 
        {
            DestroyProjectile(); 
        }
        // Trap contact removes it outright, while a click only applies the base class's damage.
        if (other.CompareTag("Click")) 
        { 
            TakeDamage(); 
        }
    }
}

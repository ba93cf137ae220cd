/*
 * A variant that flies straight at the object tagged Base instead of Trap, at fixed speed with no
 * wave speed correction, and faces it at once. Start and trigger handling stay inherited.
 */
using UnityEngine;

public class ProjectileAsteroid : Projectile
{
    public override void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Base").transform;
        harm = FindObjectOfType<HeroStat>();
        score = FindObjectOfType<Score>();
    }
    
    public override void FixedUpdate()
    {
        MoveToBase();
    }
    
    private void MoveToBase()
    {
        transform.position = Vector2.MoveTowards(transform.position, player.position, projectileSpeed * Time.deltaTime);

        Vector2 direction = (Vector2) player.transform.position - (Vector2)transform.position;
        float angle = Mathf.Atan2(direction.y,direction.x)*Mathf.Rad2Deg;
        // Rotation is set outright each step instead of being lerped.
        transform.rotation = Quaternion.Euler(0f, 0f, angle-90f);
    }
}

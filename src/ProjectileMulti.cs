/*
 * A rocket that splits on death: when its hit points run out it adds score, spawns three
 * miniRocket copies at its position, then destroys itself.
 */
using UnityEngine;


public class ProjectileMulti : Projectile
{
    public GameObject miniRocket;

    /// <summary>
    /// Unlike the base version, hits and destroys are not reported to the stat collector.
    /// </summary>
    public override void TakeDamage()
    {
        
        if (projectileHp > 0)
        {
            projectileHp--;
            DamageProjectile();
        }
        if (projectileHp < 1)
        {
            AddScore();
            GenerateMiniRockets();
            DestroyProjectile();
        
        }
        
    }

    private void GenerateMiniRockets()
    {
        Instantiate(miniRocket,transform.position,Quaternion.identity);
        Instantiate(miniRocket,transform.position,Quaternion.identity);
        Instantiate(miniRocket,transform.position,Quaternion.identity);
    }
}

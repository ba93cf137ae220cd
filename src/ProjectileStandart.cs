/*
 * A plain rocket that uses every Projectile behaviour without change.
 */
using UnityEngine;

public class ProjectileStandart : Projectile
{
}

using UnityEngine;

public class BomberPlane : Projectile
{
    [SerializeField] private AudioSource prolet;
    private int borderX = 12; 

    /// <summary>
    /// Replaces Projectile's Awake, so harm and score are set here; the plane always starts at (-12,
    /// 3).
    /// </summary>
    public override void Awake()
    {
        transform.position = new Vector3(-12, 3, 0);
        Instantiate(prolet, transform.position, Quaternion.identity);
        harm = FindObjectOfType<HeroStat>();
        score = FindObjectOfType<Score>();
    }

    public override void FixedUpdate()
    {
        // The step is projectileSpeed per physics step, not scaled by time.
        transform.Translate(new Vector3(projectileSpeed, 0f));
        if (transform.position.x > borderX)
        {
            Destroy(gameObject);
        }
    }
}

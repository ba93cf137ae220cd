/*
 * Drives an enemy rocket that homes toward the object tagged Trap, damages the hero when it
 * reaches the Base, and loses hit points each time a Click collider touches it. Awake finds the
 * target, hero stats and score, and Start finds the stat collector, wave spawner, sprite renderer
 * and blink material. FixedUpdate calls the overridable HomingMove, and trigger contacts lead into
 * TakeDamage or DestroyProjectile, which spawn effects and a pooled sound before the object is
 * removed. Subclasses override Awake, movement or TakeDamage while reusing the effect, score and
 * damage helpers.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    [SerializeField] private GameObject damageEffect;
    [SerializeField] private GameObject destroyEffect;
    private StatCollector addStat;
    [SerializeField] protected float projectileSpeed;
    private WaveSpawner speedCorrector;
    [SerializeField] protected int projectileHp;
    [SerializeField] protected int projectileHarm;
    protected HeroStat harm;
    public Material matBlink;
    /// <summary>
    /// Holds the renderer's material as it was at Start, so ResetMaterial can undo the blink.
    /// </summary>
    private Material matDefault;
    private SpriteRenderer spriteRend;
    protected Transform player;
    protected Vector2 target;
    protected Score score;
    protected GameObject boss;
    
    public void Start()
    {
        boss = GameObject.Find("BossLevel");
        addStat = FindObjectOfType<StatCollector>();
        speedCorrector = FindObjectOfType<WaveSpawner>();
        spriteRend = GetComponent<SpriteRenderer>();
        // Replaces any inspector value with the material loaded from Resources under this name.
        matBlink = Resources.Load("RocketBlink", typeof(Material)) as Material;
        matDefault = spriteRend.material;
    }
    
    /// <summary>
    /// Awake runs before Start, so player, harm and score are set before the first FixedUpdate, while
    /// Start-side fields may still be null in other Awake calls.
    /// </summary>
    public virtual void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Trap").transform;
        target = new Vector2(player.position.x, player.position.y);
        harm = FindObjectOfType<HeroStat>();
        score = FindObjectOfType<Score>();
    }
    
    public virtual void FixedUpdate()
    {
        HomingMove();
    }
    
    public virtual void HomingMove()
    {
        // Starts at 1; the catch covers a scene with no WaveSpawner, where the null reference
        // leaves the speed at plain projectileSpeed.
        float corrector = 1;
        try
        {
            corrector = speedCorrector.enemySpeedCorrector;
        }
        catch
        {
            corrector = 1;
        }
        // MoveTowards never overshoots, so the rocket stops on the target's position rather than
        // passing it.
        transform.position = Vector2.MoveTowards(transform.position, player.position, projectileSpeed*corrector * Time.deltaTime);
        Vector2 direction = (Vector2) player.transform.position - (Vector2)transform.position;
        float angle = Mathf.Atan2(direction.y,direction.x)*Mathf.Rad2Deg;
        // Atan2 measures from the +x axis, and subtracting 90 turns the sprite's up axis toward
        // the target (a target straight above gives 90, so rotation 0); the Lerp by deltaTime*10
        // eases the turn instead of snapping.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0f, 0f, angle-90f), Time.deltaTime*10);
    }
    
    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Trap") || other.CompareTag("Ground"))
        {
            DestroyProjectile();
        }
        if (other.CompareTag("Base"))
        {
            PlayerDamage(projectileHarm);
            DestroyProjectile();
        }
        if (other.CompareTag("Click"))
        {
            TakeDamage();
        }
    }
    
    public virtual void TakeDamage()
    {
        // Example with hp 2: the first hit leaves 1 and counts a hit, and the second leaves 0,
        // counts a hit, then counts a destroy, adds score and removes the rocket in the same call.
        // If hp is already 0, a click destroys without counting a hit.
        if (projectileHp > 0)
        {
            projectileHp--;
            DamageProjectile();
            addStat.AddHitCount(1);
        }
        if (projectileHp <= 0)
        {
            addStat.AddDestroyCount(1);
            AddScore();
            DestroyProjectile();
        }
    }
    
    public void DamageProjectile()
    {
        Instantiate(damageEffect,transform.position, Quaternion.identity);
        PooledSound();
        spriteRend.material = matBlink;
        // Invoke calls by method name, so the blink lasts 0.08 seconds before the default material
        // returns.
        Invoke("ResetMaterial",0.08f);
    }
    
    public void DestroyProjectile()
    {
        Instantiate(destroyEffect,transform.position, Quaternion.identity);
        PooledSound();
        Destroy(gameObject);
    }
    
    public void PlayerDamage(int projectileHarm)
    {
        harm.Damage(projectileHarm);
    }
    
    public void AddScore()
    {
        score.Kill(1);
    }
    
    public void ResetMaterial()
    {
        spriteRend.material = matDefault;
    }
    
    private void PooledSound()
    {
        GameObject hit = Pooler.SharedInstance.GetPooledObject();
        // When the pooler hands back null, no sound plays.
        if (hit != null)
        {
            hit.SetActive(true);
            hit.transform.position = transform.position;
        }
    }
}

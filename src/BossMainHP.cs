/*
 * Holds the main boss's health and runs its defeat. Each 'Click' trigger calls BossDamage, which
 * lowers health, counts the hit in StatCollector, updates the slider and gradient, and flashes the
 * sprite and the night clouds for 0.2 seconds. Reaching zero clears enemies, starts
 * BossFallingProcess and disables the attack manager. When the falling boss then touches 'Ground',
 * Die runs three seconds later to show the win panel and unlock the next level. Start looks up
 * scene objects by name, so those names must exist.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BossMainHP : MonoBehaviour
{
    public Slider bossHP;
    public float fullHP;
    public float currentHP;
    public Image fillImage;
    public Gradient gradientColor;
    //Damage effect
    public GameObject damageEffect;
    public GameObject bossDamageSound;
    //Destroy effect
    public GameObject bossDestroyEffect;
    public GameObject bossDestroySound;

    private GlobalWinDestroyer globalWinDestroyer;

    private Material matBlink;
    private Material matDefault;
    private SpriteRenderer spriteRend;
    private SpriteRenderer cloudsToBlink;
    private float cloudsAlpha;
    private bool cloudsBlink;

    private PolygonCollider2D bossCollider;
    private GameObject attcManagerOnOff;
    private BossFallingProcess bossDieAction;
    private Enemy bossPowerUp;
    private StatCollector addStat;

    // Start is called before the first frame update
    void Start()
    {
        bossPowerUp = GameObject.Find("Boss attack manager").GetComponentInChildren<Enemy>();
        matBlink = Resources.Load("BossBlink", typeof(Material)) as Material;
        cloudsToBlink = GameObject.Find("CloudsNight").GetComponent<SpriteRenderer>();
        attcManagerOnOff = GameObject.Find("Boss attack manager");
        addStat = FindObjectOfType<StatCollector>();


        bossDieAction = FindObjectOfType<BossFallingProcess>();

        spriteRend = GetComponent<SpriteRenderer>();
        globalWinDestroyer = Camera.main.GetComponent<GlobalWinDestroyer>();

        bossCollider = GetComponent<PolygonCollider2D>();

        fillImage.color = gradientColor.Evaluate(1);
        currentHP = fullHP;
        bossHP.maxValue = fullHP;
        bossHP.value = currentHP;
        matDefault = spriteRend.material;

        cloudsToBlink.color = new Color(1,1,1,0);
        cloudsBlink = false;
    }

    private void Update()
    {
        // While cloudsBlink is on, the clouds are fully opaque; after it turns off, alpha falls by
        // 3 per second, so a flash from 1 fades in about a third of a second.
        if (cloudsBlink == true)
        {
            cloudsAlpha = 1f;
        }
        else
        {
            cloudsAlpha -= Time.deltaTime * 3f;
        }
        cloudsToBlink.color = new Color(1, 1, 1, cloudsAlpha);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Click"))
        {
            BossDamage(1);
        }
        if (other.CompareTag("Ground"))
        {
            BossDestroyFX();
            Invoke("Die", 3f);
            // Turning the collider from a trigger into a solid collider lets the fallen boss
            // physically collide with the ground.
            bossCollider.enabled = true;
            bossCollider.isTrigger = false;
        }
    }

    public void BossDamage(int damage)
    {
        if (currentHP > 0)
        {
            currentHP -= damage;
            addStat.AddHitCount(1);
            BarUpdate();
            DamageBoss();
        }
        // Setting -1 after reaching zero stops both branches from running again, so the destroy
        // sequence and the destroy count happen once.
        if (currentHP == 0)
        {
            currentHP = -1;
            addStat.AddDestroyCount(1);
            BarUpdate();
            DestroyBoss();
        }


        // Each hit below half health multiplies the attack manager's Enemy.setTimer by 0.9, for
        // example 4, then 3.6, then 3.24; Enemy picks up the new value at its next timer reset.
        if(currentHP < fullHP /2)
        {
            bossPowerUp.setTimer = bossPowerUp.setTimer * 0.9f;
        }
    }

    void BarUpdate()
    {
        bossHP.value = currentHP;
        float calc_health = currentHP * 100f / fullHP /100;
        fillImage.color = gradientColor.Evaluate(calc_health);
    }

    public void DamageBoss()
    {
        Instantiate(damageEffect, transform.position, Quaternion.identity);
        Instantiate(bossDamageSound, transform.position, Quaternion.identity);
        spriteRend.material = matBlink;
        cloudsBlink = true;
        Invoke("ResetMaterial", 0.2f);
    }

    void ResetMaterial()
    {
        spriteRend.material = matDefault;
        cloudsBlink = false;
    }

    public void DestroyBoss()
    {
        globalWinDestroyer.GlobalEnemyDestructor();
        BossDestroyFX();

        bossDieAction.BossFalling();
        attcManagerOnOff.SetActive(false);
    }

    public void Die()
    {
        bossDieAction.SmokeTrailDetach();
        BossDestroyFX();
        cloudsBlink = true;
        Invoke("ResetMaterial", 0.1f);
        Camera.main.GetComponent<PanelCreate>().Win(1);
        spriteRend.enabled = false;

        // Unlocks the next level only when this scene is the highest one unlocked, so replaying an
        // earlier level leaves progress unchanged.
        if (SceneManager.GetActiveScene().buildIndex == LevelManager.unlockedLevelNumber)
        {
            LevelManager.unlockedLevelNumber++;
        }
    }

    private void BossDestroyFX()
    {
        Instantiate(bossDestroyEffect, transform.position, Quaternion.identity);
        Instantiate(bossDestroySound, transform.position, Quaternion.identity);
    }

}

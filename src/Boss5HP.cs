/*
 * Tracks the fifth boss's health, shows it on a slider, a colour gradient and a text label, and
 * raises the static isHealingNeeded flag that Boss5Manager polls each frame. BossDamage is the
 * entry point: it lowers currentHP, refreshes the display through BarUpdate, plays effects, and
 * destroys the boss at zero. Update ends the healing flag after six seconds. Once health sits at
 * exactly one, Update also switches on the Enemy and Boss5ClonesSpawner components on the same
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss5HP : MonoBehaviour
{
    public Slider bossHP;
    public float fullHP;
    public float currentHP;
    public float healingTimer = 6f;
    /// <summary>
    /// Static, so it is shared across instances and read directly by Boss5Manager.
    /// </summary>
    public static bool isHealingNeeded;
    public Text bossHPText;
    public Image fillImage;
    public Gradient gradientColor;
    private Enemy superAttack1;
    private Boss5ClonesSpawner superAttack2;


    //Damage effect
    public GameObject damageEffect;
    public GameObject damageSound;
    //Destroy effect
    public GameObject destroyEffect;
    public GameObject destroySound;
    // Start is called before the first frame update
    void Start()
    {
        isHealingNeeded = false;
        fillImage.color = gradientColor.Evaluate(1);
        currentHP = fullHP;
        bossHP.maxValue = fullHP;
        bossHP.value = currentHP;

        superAttack1 = GetComponent<Enemy>();
        superAttack2 = GetComponent<Boss5ClonesSpawner>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isHealingNeeded)
        {
            healingTimer -= Time.deltaTime;
        }
        // The flag lasts at most six seconds of frames, and whenever it is off the timer is held
        // at 6 so the next healing window starts full.
        if (healingTimer < 0 || isHealingNeeded == false)
        {
            isHealingNeeded = false;
            healingTimer = 6f;
        }

        if (currentHP == 1f)
        {
            superAttack1.enabled = true;
            superAttack2.enabled = true;
        }
    }


    public void BossDamage(int damage)
    {
        // Damage lands only while health is positive and HealingDrone.isAlive is true.
        if (currentHP > 0 && HealingDrone.isAlive)
        {
            currentHP -= damage;
            DamageBoss();
            bossHP.value = currentHP;
            BarUpdate();
        }
        //предотвращение отрицательных значений шкалы.
        if (currentHP < 1)
        {
            currentHP = 0;
            bossHP.value = currentHP;
            BarUpdate();
            DestroyBoss();
        }

        // Example with fullHP 10: a hit down to 3 raises the flag, 4 or 5 leaves it as it was, and
        // 6 or more clears it.
        if (currentHP < 4 && HealingDrone.isAlive)
        {
            isHealingNeeded = true;
        }

        if (currentHP >= 6)
        {
            isHealingNeeded = false;
        }
    }
    void BarUpdate()
    {
        // This equals currentHP / fullHP, so 3 of 10 gives 0.3 on the gradient.
        float calc_health = currentHP * 100f / fullHP / 100f;
        fillImage.color = gradientColor.Evaluate(calc_health);

        bossHPText.text = currentHP.ToString() + " / " + fullHP.ToString();
    }

    void DamageBoss()
    {
        Instantiate(damageEffect, transform.position, Quaternion.identity);
        Instantiate(damageSound, transform.position, Quaternion.identity);
    }

    public void DestroyBoss()
    {
        Instantiate(destroyEffect, transform.position, Quaternion.identity);
        Instantiate(destroySound, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}

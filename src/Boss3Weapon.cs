/*
 * Tracks the health of one Boss 3 weapon on a slider whose fill color follows a gradient. Each
 * Trap or Click trigger costs one HP, spawns a hit effect and a sound at a random pitch, and
 * flashes the boss through its Blink. Below 1 HP the weapon turns itself off and calls WeaponOff
 * and BossDeath on Boss3actions.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss3Weapon : MonoBehaviour
{
    public Slider weaponHealth;
    public float fullHP;
    public float currentHP;
    public Image fillImage;
    public Gradient gradientColor;
    public AudioSource damageSound;
    public AudioSource destroySound;
    public GameObject damageEffect;
    public GameObject destroyEffect;
    public GameObject hpBar;
    private Blink blinkedBoss;
    private Boss3actions weaponCondition;

    private void Start()
    {
        // Both lookups need a scene object named Boss-3 with Boss3actions and Blink components.
        weaponCondition = GameObject.Find("Boss-3").GetComponent<Boss3actions>();
        blinkedBoss = GameObject.Find("Boss-3").GetComponent<Blink>();
        hpBar.SetActive(true);
        fillImage.color = gradientColor.Evaluate(1f);
        currentHP = fullHP;
        weaponHealth.maxValue = fullHP;
        weaponHealth.value = currentHP;
    }
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Trap") || other.CompareTag("Click"))
        {
            TakeDamage();
        }
    }

    private void TakeDamage()
    {
        if (currentHP > 0)
        {
            currentHP -= 1;
            BarUpdate();
            Instantiate(damageEffect, transform.position, Quaternion.identity);
            // The pitch is set on the prefab before it is copied, so the new sound gets a pitch
            // between 0.6 and 1.2.
            damageSound.pitch = UnityEngine.Random.Range(0.6f, 1.2f);
            Instantiate(damageSound, transform.position, Quaternion.identity);
            blinkedBoss.TakeDamage();
        }

        if (currentHP < 1)
        {
            gameObject.SetActive(false);
            currentHP = 0;
            Instantiate(destroyEffect, transform.position, Quaternion.identity);
            Instantiate(destroySound, transform.position, Quaternion.identity);
            weaponCondition.WeaponOff();
            weaponCondition.BossDeath();
        }
    }
    
    private void BarUpdate()
    {
        weaponHealth.value = currentHP;
        // Multiplying by 100 and dividing by 100 cancel out, leaving currentHP/fullHP; 3 of 4 HP
        // reads the gradient at 0.75.
        var fractionHP = currentHP * 100 / fullHP / 100;
        fillImage.color = gradientColor.Evaluate(fractionHP);
    }
}

/*
 * Runs the fifth boss's fight cycle. Every three seconds it opens the armor for one second,
 * enabling rockets and making the boss vulnerable. A 'Click' trigger during that window deals one
 * damage through Boss5HP, spins the boss via Boss5SphereMode and closes the armor again. While
 * Boss5HP.isHealingNeeded is set, it keeps the boss invulnerable, shows the healing blink and
 * holds the attack timer back. Timed steps are chained with Invoke, so the method names passed as
 * strings must match real methods.
 */
using UnityEngine;

public class Boss5Manager : MonoBehaviour
{
    public float standartAttackTimer;
    private float setStandartAttackTimer = 3f;
    public bool isVulnerable;
    private CircleCollider2D bossColl;
    private Enemy rockets;
    public GameObject armor;
    public GameObject bossHPCanvas;
    private BossSmoothMovement patrol;
    private Boss5HP boss5Hp;
    private Boss5SphereMode sphereMode;
    private Boss5Blink[] armorBlink;
    // Start is called before the first frame update
    void Start()
    {
        rockets = GetComponent<Enemy>();
        bossColl = GetComponent<CircleCollider2D>();
        standartAttackTimer = setStandartAttackTimer;

        patrol = GetComponent<BossSmoothMovement>();
        boss5Hp = GetComponent<Boss5HP>();
        bossHPCanvas.SetActive(false);
        sphereMode = GetComponent<Boss5SphereMode>();
        armorBlink = GetComponentsInChildren<Boss5Blink>();
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down in scaled time; when it expires the attack window opens and the timer
        // restarts at 3 seconds.
        standartAttackTimer -= Time.deltaTime;
        if(standartAttackTimer < 0)
        {
            StandartAttackON();
            standartAttackTimer = setStandartAttackTimer;

        }

        // Runs every frame the flag holds and resets the timer to 6 each time, so no attack window
        // opens until Boss5HP clears the flag.
        if (Boss5HP.isHealingNeeded)
        {
            isVulnerable = false;
            HealingModeON(6f, true, true);
            patrol.enabled = true;
            standartAttackTimer = setStandartAttackTimer * 2f;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Click") && isVulnerable == true)
        {
            boss5Hp.BossDamage(1);
            sphereMode.SphereModeON();
            HealingModeON(2f, false, false);
            // Re-enables patrol after the one-second spin that Boss5SphereMode also times.
            Invoke("SphereModeOFF", 1f);
            isVulnerable = false;
            rockets.enabled = false;
            armor.GetComponent<Boss5ArmorController>().ArmorClose();
            patrol.enabled = false;
            standartAttackTimer = setStandartAttackTimer;
        }
    }

    public void StandartAttackON()
    {
        // A window opened during healing still opens the armor and fires rockets, but the boss
        // cannot be hit.
        if(!Boss5HP.isHealingNeeded)
        {
            isVulnerable = true;
        }
        bossHPCanvas.SetActive(true);
        // The collider shrinks to 0.5 while the armor is open; HealingModeON widens it to 0.9.
        bossColl.radius = 0.5f;
        rockets.enabled = true;
        armor.GetComponent<Boss5ArmorController>().ArmorOpen();
        Invoke("StandartAttackOFF", 1f);
    }

    public void StandartAttackOFF()
    {
        // Skipped when a hit has already closed the window and cleared isVulnerable.
        if (isVulnerable == true)
        {
            isVulnerable = false;
            bossHPCanvas.SetActive(false);
            rockets.enabled = false;
            armor.GetComponent<Boss5ArmorController>().ArmorClose();
        }
    }

    private void SphereModeOFF()
    {
        patrol.enabled = true;
    }

    public void HealingModeON(float blinkDuration, bool shieldCondition, bool hpCanvasCondition)
    {
        foreach (Boss5Blink blink in armorBlink)
        {
            blink.enabled = true;
        }

        bossColl.radius = 0.9f;
        bossHPCanvas.SetActive(hpCanvasCondition);
        Invoke("HealingModeOFF", blinkDuration);
    }

    private void HealingModeOFF()
    {
        foreach (Boss5Blink blink in armorBlink)
        {
            blink.enabled = false;
        }
        bossHPCanvas.SetActive(false);
    }
}

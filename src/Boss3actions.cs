/*
 * Runs Boss 3's attack cycle and its death. Every 6 to 11 seconds, Update opens all objects tagged
 * Gate and turns on the Enemy component. Each destroyed weapon calls WeaponOff, which counts it
 * and flashes the Fon-1 background. BossDeath ends the fight once the count reaches 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Boss3actions : MonoBehaviour
{
    private Enemy bombActivation;
    public GameObject[] gates;
    private Gate mainGate;
    private Blink blinkedFon;
    private BossSmoothMovement increaseSpeed;
    public GameObject bossDeath;
    public GameObject supremeDestroyer;
    public float timer;
    public float setTimer;
    public int weaponOff;

    private void Start()
    {
        setTimer = 10f;
        timer = setTimer;
        bombActivation = GetComponent<Enemy>();
        blinkedFon = GameObject.Find("Fon-1").GetComponent<Blink>();
        mainGate = GameObject.Find("MAIN GATE").GetComponent<Gate>();
        increaseSpeed = GetComponent<BossSmoothMovement>();
    }
    
    private void Update()
    {
        if (timer < 0)
        {
            timer = Random.Range(6, 12);
            Attack();
            bombActivation.enabled = true;
        }
        else
        {
            timer -= Time.deltaTime;
        }

        // The else branch above can push timer below zero. If it does while exactly two weapons
        // are off, this block resets timer first. That cycle then raises the movement speed and
        // opens the main gate instead of the gates tagged Gate.
        if (timer < 0 && weaponOff == 2)
        {
            timer = Random.Range(6, 12);
            increaseSpeed.speed = 2f;
            increaseSpeed.startWaitTime = 0.5;
            mainGate.OpenMainGate();
        }
    }

    private void Attack()
    {
        gates = GameObject.FindGameObjectsWithTag("Gate");
        foreach (GameObject gate in gates)
        {
            gate.GetComponent<Gate>().OpenGate();
        }
    }

    public void WeaponOff()
    {
        weaponOff ++;
        blinkedFon.TakeDamage();
    }

    public void BossDeath()
    {
        if (weaponOff == 3)
        {
            Instantiate(supremeDestroyer, supremeDestroyer.transform.position, supremeDestroyer.transform.rotation);
            Instantiate(bossDeath, transform.position, transform.rotation);
            Die();
            Destroy(gameObject);
        }
    }
    
    public void Die()
    {
        // The next level unlocks only when this scene's build index equals the unlocked level
        // number, so replaying an earlier level does not move it on.
        if (SceneManager.GetActiveScene().buildIndex == LevelManager.unlockedLevelNumber)
        {
            LevelManager.unlockedLevelNumber++;
        }
        Destroy(gameObject);
        Camera.main.GetComponent<PanelCreate>().Win(4);
    }
}

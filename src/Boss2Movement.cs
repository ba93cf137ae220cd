/*
 * Moves Boss 2 after its intro, toward points[pointIndex] at 0.7 units per frame. Every setTimer
 * seconds, Action moves to the next point, plays a whoosh and starts an attack pass. Outside x
 * -4..4, or while a Freeze has freezeON, it calls BossInSafe.inSafe; otherwise it calls outSafe.
 */
using UnityEngine;

public class Boss2Movement : MonoBehaviour
{
    public Transform[] points;
    public GameObject Boss2WhooshSound;
    public int pointIndex;
    private float timer;
    private float bossSpeed = 0.7f;
    private float setTimer = 6f;
    public ParticleSystem electricTrail;
    private Boss2AttackManager attack;
    private Boss2BombTimer bombing;
    private BossInSafe bossInSafe;
    private int safeRangeX = 4;
    
    private void Start()
    {
        timer = setTimer;
        pointIndex = 0;
        attack = GameObject.Find("Boss attack manager").GetComponent<Boss2AttackManager>();
        bombing = GetComponent<Boss2BombTimer>();
        bossInSafe = GetComponent<BossInSafe>();
        attack.go = false;
        bombing.enabled = false;
        var emissionModule = electricTrail.emission;
        emissionModule.rateOverTime = 100.0f;
    }

    private void Update()
    {
        timer -= Time.deltaTime;
        // The step is 0.7 units per frame, with no deltaTime factor.
        transform.position = Vector3.MoveTowards (transform.position, points[pointIndex].position, bossSpeed);

        if (timer < 0)
        {
            this.Action();
        }
        
        // FindObjectOfType runs every frame, and this line needs a Freeze to exist in the scene.
        if (transform.position.x < -(safeRangeX) || transform.position.x > safeRangeX || FindObjectOfType<Freeze>().freezeON)
        {
            bossInSafe.inSafe();
        }
        else
        {
            bossInSafe.outSafe();
        }
        
    }

    /// <summary>
    /// The cycle goes 0 to 1, with bombing on for 0.3 s and a 6 s wait. Then 1 to 2 with a 1.2 s
    /// wait, then 2 to 3, which wraps to 0 with a 6 s wait. So points needs at least three entries,
    /// and every call sets attack.go.
    /// </summary>
    private void Action()
    {
        pointIndex++;
        Instantiate(Boss2WhooshSound, transform.position, Quaternion.identity);
        timer = setTimer;
        attack.go = true;
        if (pointIndex == 2)
        {
            timer = setTimer * 0.2f;
        }

        if (pointIndex > 2)
        {
            pointIndex = 0;
        }

        if (pointIndex == 1)
        {
            bombing.enabled = true;
            Invoke("BombOff", 0.3f);
        }
        else
        {
            bombing.enabled = false;
        }
    }
    
    private void BombOff()
    {
        bombing.enabled = false;
    }

    /// <summary>
    /// Stops the trail and this component's Update, which leaves the boss where it is.
    /// </summary>
    public void DisableMovement()
    {
        electricTrail.Stop();
        enabled = false;
    }
}

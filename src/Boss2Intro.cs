/*
 * Brings Boss 2 into place before the fight. Start turns off Boss2Movement and the collider and
 * starts the electric trail. Update eases toward startPoint, and on arrival Action turns on
 * movement, turns off this script and plays the scene music.
 */
using UnityEngine;


public class Boss2Intro : MonoBehaviour
{
    private Boss2Movement bossMove;
    private float introSpeed = 3.6f;
    public GameObject boss2IntroSound;
    private AudioSource sceneMusicOn;
    public GameObject startPoint;
    private PolygonCollider2D bossCollider;
    public ParticleSystem electricTrail;

    private void Start()
    {
        bossMove = GetComponent<Boss2Movement>();
        bossMove.enabled = false;
        sceneMusicOn = GameObject.Find("MusicSound").GetComponent<AudioSource>();
        bossCollider = GetComponent<PolygonCollider2D>();
        bossCollider.enabled = false;
        electricTrail.Play();
        var emissionModule = electricTrail.emission;
        emissionModule.rateOverTime = 25.3f;
    }

    public void IntroSoundOn()
    {
        Instantiate(boss2IntroSound, transform.position, transform.rotation);
    }

    private void Update()
    {
        // Each frame covers deltaTime*3.6 of the gap that is left. The equality check below relies
        // on Unity's Vector3 == counting very close positions as equal.
        transform.position = Vector2.Lerp(transform.position, startPoint.transform.position, Time.deltaTime * introSpeed);
        
        if (transform.position == startPoint.transform.position)
        {
            transform.position = transform.position;
            this.Action();
        }
    }

    private void Action()
    {
        bossMove.enabled = true;
        enabled = false;
        sceneMusicOn.Play();
    }
}

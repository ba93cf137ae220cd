/*
 * A spinning saw that rolls toward the object named Base, hops when near the centre, and bounces
 * away from clicks and other enemies. isOnGround is set by Ground collisions and cleared on each
 * hop, and it gates the rolling and jumping so only one hop happens per landing.
 */
using UnityEngine;

public class SawRocket : MonoBehaviour
{
    private int sawRotationSpeed = 2000;
    private Rigidbody2D sawRb;
    public GameObject damageEffect;
    public GameObject damageSound;
    public float runSpeed;
    public float jumpSpeed;
    public float awayStrenth;
    public AudioSource sound;
    public bool isOnGround;

    private GameObject player;

    void Start()
    {
        player = GameObject.Find("Base");
        sawRb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        transform.Rotate(Vector3.forward * sawRotationSpeed * Time.deltaTime);

        if (isOnGround == true)
        {
            Vector3 direction = (player.transform.position - transform.position).normalized;

            // The force is scaled by frame time, so the push per second stays close to runSpeed at
            // any frame rate.
            sawRb.AddForce(direction * runSpeed * Time.deltaTime);
            
            if (transform.position.x > -4 && transform.position.x < 4)
            {
                // Inside x between -4 and 4 the saw hops. Example: direction (1,0) gives an
                // impulse of (-0.4, 0.7)*jumpSpeed, which lifts it up and slightly back from the
                // target.
                sawRb.AddForce(new Vector3(-direction.x / 2.5f, 0.7f) * jumpSpeed, ForceMode2D.Impulse);
                isOnGround = false;
            }
        }

        // The saw is removed once it falls below y -4.
        if (transform.position.y < -4)
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
            isOnGround = true;
        }
        
        if (other.gameObject.CompareTag("Click") 
            || other.gameObject.CompareTag("Saw")
            || other.gameObject.CompareTag("Rocket-1")
            || other.gameObject.CompareTag("Rocket-2")
            || other.gameObject.CompareTag("Car"))
        {
            Instantiate(damageEffect, transform.position, transform.rotation);
            Instantiate(damageSound, transform.position, transform.rotation);
            Vector3 direction = other.gameObject.transform.position - transform.position;
            
            // direction is not normalized, so the knockback grows with the distance between the
            // two centres.
            sawRb.AddForce(-direction * awayStrenth, ForceMode2D.Impulse);
        }
    }
}

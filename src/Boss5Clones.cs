/*
 * Boss 5 clones spin at 1000 degrees per second and, after 2 seconds, are pushed toward the object
 * named Base. Click or Trap hits knock them away, and Ground contacts bounce them. They are
 * destroyed on entering a Base trigger or on leaving the box x -15..15, y -4..12.
 */
using UnityEngine;

public class Boss5Clones : MonoBehaviour
{
    private GameObject player;
    private GameObject boss;
    private Rigidbody2D cloneRb;
    public GameObject damageSound;
    private int cloneRotationSpeed = 1000;
    public float runSpeed;
    public float jumpSpeed;
    public float birthSpeed;
    public float awayStrenth;

    private void Start()
    {
        player = GameObject.Find("Base");
        boss = GameObject.Find("Boss");
        cloneRb = GetComponent<Rigidbody2D>();
        runSpeed = 0f;
        Invoke("GoToPlayer", 2f);
    }

    private void Update()
    {
        transform.Rotate(Vector3.forward * cloneRotationSpeed * Time.deltaTime);
        Vector3 cloneDirection = (player.transform.position - transform.position).normalized;
        // runSpeed stays 0 until GoToPlayer sets it to 15, so there is no push for the first 2
        // seconds.
        cloneRb.AddForce(cloneDirection * runSpeed * Time.deltaTime);
        if (transform.position.y < -4 || transform.position.y > 12 || transform.position.x < -15 || transform.position.x > 15)
        {
            Destroy(gameObject);
        }

    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if ((other.gameObject.CompareTag("Click")) || (other.gameObject.CompareTag("Trap")))
        {
            // The impulse points from the object that hit to the clone, scaled by awayStrenth.
            Vector3 cloneAway = other.gameObject.transform.position - transform.position;
            cloneRb.AddForce(-cloneAway * awayStrenth, ForceMode2D.Impulse);
        }

        if (other.gameObject.CompareTag("Ground"))
        {
            // When the ground's centre is below the clone, upStrenth is negative and the negated
            // vector points up. A clone 2 units above gets an impulse of 2 * jumpSpeed.
            float upStrenth = other.gameObject.transform.position.y - transform.position.y;
            Vector3 cloneUp = new Vector3(0, upStrenth, 0);
            cloneRb.AddForce(-cloneUp * jumpSpeed, ForceMode2D.Impulse);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Base"))
        {
            Destroy(gameObject);
        }
    }

    private void GoToPlayer()
    {
        runSpeed = 15f;
    }
}

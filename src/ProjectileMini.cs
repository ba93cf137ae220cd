/*
 * A small rocket that moves along its own up axis through physics velocity while turning toward
 * the Trap object, with a random twist on each step. Its box collider stays off for 0.8 seconds
 * after spawn, and it removes itself once it leaves the play bounds.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class ProjectileMini : Projectile
{
    public float rotateSpeed;
    private int altitudeLimit = 10;
    private int sideLimit = 12;
    private Rigidbody2D rb;

    public override void Awake()
    {
        ProjectileMiniPersonals();
        player = GameObject.FindGameObjectWithTag("Trap").transform;
        target = new Vector2(player.position.x, player.position.y);
        harm = FindObjectOfType<HeroStat>();
        score = FindObjectOfType<Score>();
    }

    public void ProjectileMiniPersonals()
    {
        rb = GetComponent<Rigidbody2D>();
        GetComponent<BoxCollider2D>().enabled = false;
        Invoke("BoxCollON", 0.8f);
    }
    
    private void BoxCollON()
    {
        GetComponent<BoxCollider2D>().enabled = true;
    }
    
    public override void HomingMove()
    {
        // Bounds are ±10 on y and ±12 on x. Destroy takes effect at the end of the frame, so the
        // rest of this step still runs.
        if ((transform.position.y > altitudeLimit) || (transform.position.y < -altitudeLimit) || (transform.position.x < -sideLimit) || (transform.position.x > sideLimit))
        {
            Destroy(gameObject);
        }
        Vector2 direction = (Vector2)player.position - (Vector2)transform.position;
        direction.Normalize();
        float rotateAmount = Vector3.Cross(direction, transform.up).z;
        rb.velocity = transform.up * projectileSpeed;
        // The cross product's z is the signed turn toward the target. The integer Random.Range
        // gives -5 to 4, so the turn can flip or drop to zero.
        rb.angularVelocity = rotateAmount * rotateSpeed * Random.Range(-5,5);
    }
}

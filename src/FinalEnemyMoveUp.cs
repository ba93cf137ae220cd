/*
 * Floats an object upward at speed units per second while turning it, and destroys it once it
 * rises above y 6.
 */
using UnityEngine;

public class FinalEnemyMoveUp : MonoBehaviour
{
    public int speed;
    private float rotateDirection;

    private void Awake()
    {
        // The integer overload gives a turn factor from -30 to 29, which speed scales into degrees
        // per second.
        rotateDirection = Random.Range(-30, 30);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector2(transform.position.x, transform.position.y + speed * Time.deltaTime);
        transform.Rotate(new Vector3(0, 0, rotateDirection * speed * Time.deltaTime));

        if (transform.position.y > 6f)
        {
            Destroy(gameObject);
        }
    }
}

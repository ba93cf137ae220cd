/*
 * Shell that flies along its local right axis at 10 units per second, damages the hero's base by
 * the serialized amount on contact, and is destroyed by Base or Trap.
 */
using UnityEngine;

public class TrooperShell : MonoBehaviour
{
    private Rigidbody2D rb;

    [SerializeField]
    private int trooperShellHarm;

    HeroStat harm;

    private int shellSpeed = 10;

	void Start () {
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = transform.right * shellSpeed;
        harm = FindObjectOfType<HeroStat>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Base"))
        {
            harm.Damage(trooperShellHarm);
            Destroy(gameObject);
        }

        if (other.CompareTag("Trap"))
        {
            Destroy(gameObject);
        }
    }

}

/*
 * Flashes the sprite with the RocketBlink material for 0.08 seconds when a Click or Trap collider
 * enters its trigger, or when TakeDamage is called.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
    public Material matBlink;
    public Material matDefault;
    private SpriteRenderer spriteRend;

    private void Start()
    {
        spriteRend = GetComponent<SpriteRenderer>();
        matBlink = Resources.Load("RocketBlink", typeof(Material)) as Material;
        // The sprite's starting material is saved so ResetMaterial can put it back.
        matDefault = spriteRend.material;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Click") || other.CompareTag("Trap"))
        {
            TakeDamage();
        }
    }

    public void TakeDamage()
    {
        spriteRend.material = matBlink;
        Invoke("ResetMaterial", 0.08f);
    }

    private void ResetMaterial()
    {
        spriteRend.material = matDefault;
    }
}

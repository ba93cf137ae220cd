/*
 * Handles Boss 4's hits and its drops. Each Saw trigger passes 1 damage to Boss4HP. Boss4HP calls
 * back DamageBoss for an effect, a sound and a 0.08 second BossBlink flash, or DestroyBoss for the
 * death effect, a sound and removal.
 */
using UnityEngine;

public class Boss4actions : MonoBehaviour
{
    public GameObject damageEffect;
    public GameObject damageSound;
    private SpriteRenderer spriteRend;
    private Boss4HP bossHP;
    private Enemy drop;
    public GameObject destroyEffect;
    public GameObject destroySound;
    [HideInInspector] public Material matBlink;
    [HideInInspector] public Material matDefault;
    private float dropXBorders = 5f;
    
    private void Start()
    {
        bossHP = GetComponent<Boss4HP>();
        drop = GetComponent<Enemy>();
        // Enemy starts off; Update turns it on only while the boss is more than 5 units left or
        // right of x = 0.
        drop.enabled = false;
        spriteRend = GetComponent<SpriteRenderer>();
        matBlink = Resources.Load("BossBlink", typeof(Material)) as Material;
        // The renderer's starting material is saved so ResetMaterial can put it back after the
        // flash.
        matDefault = spriteRend.material;
    }

    private void Update()
    {
        if (transform.position.x < -dropXBorders || transform.position.x > dropXBorders)
        {
            drop.enabled = true;
        }
        else
        {
            drop.enabled = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Saw"))
        {
            bossHP.BossDamage(1);
        }
    }

    public void DamageBoss()
    {
        Instantiate(damageEffect, transform.position, Quaternion.identity);
        Instantiate(damageSound, transform.position, Quaternion.identity);
        spriteRend.material = matBlink;
        Invoke("ResetMaterial", 0.08f);
    }
    
    private void ResetMaterial()
    {
        spriteRend.material = matDefault;
    }

    public void DestroyBoss()
    {
        Instantiate(destroyEffect, transform.position, Quaternion.identity);
        Instantiate(destroySound, transform.position, Quaternion.identity);
        Die();
    }

    public void Die()
    {
        Destroy(gameObject);
    }
}

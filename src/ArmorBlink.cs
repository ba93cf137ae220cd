/*
 * Swaps the sprite's material for a blink material for 0.2 seconds whenever a collider tagged
 * "Rocket-1" enters this object's trigger.
 */
using UnityEngine;

public class ArmorBlink : MonoBehaviour
{
    public Material matBlink;
    public Material matDefault;
    private SpriteRenderer spriteRend;

    // Start is called before the first frame update
    void Start()
    {
        spriteRend = GetComponent<SpriteRenderer>();
        // Any matBlink set in the Inspector is replaced here by the "RocketBlink" material from a
        // Resources folder.
        matBlink = Resources.Load("RocketBlink", typeof(Material)) as Material;
        // The material in use at Start is stored so ResetMaterial can restore it; a second hit
        // within 0.2 s queues another restore.
        matDefault = spriteRend.material;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Rocket-1")
        {
            spriteRend.material = matBlink;
            Invoke("ResetMaterial", 0.2f);
        }
    }

    private void ResetMaterial()
    {
        spriteRend.material = matDefault;
    }
}

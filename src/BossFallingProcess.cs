/*
 * Drives the boss's death fall. Start keeps the body weightless with the smoke trail off.
 * BossFalling throws it with an impulse and a spin, turns gravity on and tells the movement
 * component to stop. SmokeTrailDetach then leaves the trail behind in the scene.
 */
using UnityEngine;

public class BossFallingProcess : MonoBehaviour
{
    public float bossFallingRotationSpeed;
    private Rigidbody2D bossRbOn;
    public GameObject bossHPCanvas;

    public ParticleSystem smokeTrail;

    public GameObject bossFallingSound;
    public Component disableBossMovement;


    void Start()
    {
        bossRbOn = GetComponent<Rigidbody2D>();

        bossRbOn.gravityScale = 0f;
        smokeTrail.Stop();
    }

    public void BossFalling()
    {
        smokeTrail.Play();
        Instantiate(bossFallingSound, transform.position, Quaternion.identity);
        bossHPCanvas.SetActive(false);
        bossRbOn.AddForce(new Vector2(2000f, 5000f), ForceMode2D.Impulse);
        bossRbOn.AddTorque(bossFallingRotationSpeed, ForceMode2D.Impulse);
        bossRbOn.gravityScale = 1f;

        disableBossMovement.SendMessage("DisableMovement");

    }

    public void SmokeTrailDetach()
    {
        smokeTrail.transform.parent = null;
        smokeTrail.Stop();
    }
}

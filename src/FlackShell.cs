/*
 * Launches the shell along its own facing with one impulse and removes it after a random one to
 * three seconds.
 */
using UnityEngine;

public class FlackShell : MonoBehaviour
{
    public float shellSpeed;

    public void Awake()
    {
        float rotateCorrection = Random.Range(2f, 4f);
        GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(3f * shellSpeed, 0f), ForceMode2D.Impulse); //3f here is rotation correction. 2-4 max, 3 ideal.

        Invoke("DestroyShell", Random.Range(1f, 3f));
    }

    private void DestroyShell()
    {
        Destroy(gameObject);
    }
}

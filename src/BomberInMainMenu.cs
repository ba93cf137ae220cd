/*
 * Moves the menu bomber right at stringSpeed units per second. It snaps back to its start when its
 * x, rounded to an integer, equals border.
 */
using UnityEngine;

public class BomberInMainMenu : MonoBehaviour
{
    public float stringSpeed;
    public int border;
    private Vector3 startPosition;

    private void Start()
    {
        startPosition = transform.position;
    }

    private void Update()
    {
        transform.Translate(new Vector2(1 * Time.deltaTime * stringSpeed, 0));
        if ((int)System.Math.Round(transform.position.x) == border)
        {
            transform.position = startPosition;
        }
    }
}

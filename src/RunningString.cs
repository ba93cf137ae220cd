/*
 * Scrolls its object left at stringSpeed units per second and puts it back at its start position
 * once x passes -15, so the text loops like a ticker.
 */
using UnityEngine;

public class RunningString : MonoBehaviour
{
    public float stringSpeed;
    private Vector3 startPosition;
    private int leftBorder = -15;
    
    void Start()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        transform.Translate(new Vector2(-1 * Time.deltaTime * stringSpeed,0));

        if (transform.position.x < leftBorder)
        {
            transform.position = startPosition;
        }
    }
}

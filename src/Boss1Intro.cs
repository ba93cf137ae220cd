/*
 * Moves the boss toward (-12.3, 2.2) each frame while startTime counts down toward endTime, which
 * stays 0.
 */
using UnityEngine;

public class Boss1Intro : MonoBehaviour
{
    private Vector3[] pointNumber = new Vector3[6];
    public float startTime;
    private float endTime;
    public float speed = 10f;

    private void Start()
    {
        pointNumber[1] = new Vector3(12.3f, 1.2f, 0);
        pointNumber[2] = new Vector3(-12.3f, 2.2f, 0);
        pointNumber[3] = new Vector3(12.3f, 1.2f, 0);
        pointNumber[4] = new Vector3(0, -6.63f, 0);
        pointNumber[5] = new Vector3(0, 7.27f, 0);
    }

    private void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(-12.3f, 2.2f, 0), speed * Time.deltaTime);
        startTime -= Time.deltaTime;

        // From here the same frame steps toward (12.3, 1.2) and resets startTime to 3. The inner
        // check therefore compares 3 minus this frame's deltaTime with endTime.
        if (startTime <= endTime)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(12.3f, 1.2f, 0), speed * Time.deltaTime);
            startTime = 3;
            startTime -= Time.deltaTime;

            if (startTime <= endTime)
            {
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, -6.63f, 0), speed * Time.deltaTime);
            }
        }
    }
}

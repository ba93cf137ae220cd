using UnityEngine;

public class CloudFlicker : MonoBehaviour
{
    private SpriteRenderer splash;
    public float timer;
    void Start()
    {
        splash = GetComponent<SpriteRenderer>();
        ResetColor();
    }

    // Update is called once per frame
    void Update()
    {

        if (timer <= 0)
        {
            Splash();
        }
        else
        {
            timer -= Time.deltaTime;
        }

    }

    public void Splash()
    {
        splash.color = Color.white;
        Invoke("ResetColor", 0.1f);
        // ResetColor sets the next interval, so one flash queues one reset.
        timer = Mathf.Infinity;


    }

    /// <summary>
    /// After each flash the next one comes at a random interval between 0.1 and 1.5 s.
    /// </summary>
    float ResetColor()
    {
        splash.color = new Color(0.25f, 0.25f, 0.25f, 1f);
        timer = Random.Range(0.1f, 1.5f);
        return timer;
    }
}

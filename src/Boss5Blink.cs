/*
 * Each frame copies the static healing and sphere-mode flags from Boss5HP and Boss5SphereMode.
 * While either is set, it gives the sprite a random color with alpha between 0.4 and 1.
 */
using UnityEngine;

public class Boss5Blink : MonoBehaviour
{
    private SpriteRenderer blink;
    private float blinkTime = 0.15f;
    public bool isHealingNeeded = false;
    public bool isSphereModeOn = false;

    private void Start()
    {
        blink = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        isHealingNeeded = Boss5HP.isHealingNeeded;
        isSphereModeOn = Boss5SphereMode.isSphereModeOn;
        BlinkON();
    }

    private void BlinkON()
    {
        if (isHealingNeeded || isSphereModeOn)
        {
            blink.color = new Color (
                UnityEngine.Random.Range(0f, 1f), 
                UnityEngine.Random.Range(0f, 1f), 
                UnityEngine.Random.Range(0f, 1f), 
                UnityEngine.Random.Range(0.4f, 1f));
        }
        // A reset to solid white is set for 0.075 seconds later on every frame, whether or not a
        // color was applied.
        Invoke("BlinkOFF", (blinkTime / 2));
    }

    private void BlinkOFF()
    {
        blink.color = new Color (1f, 1f, 1f, 1f);
    }
}

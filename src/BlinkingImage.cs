/*
 * Switches an Image between two inspector colors. StartBlink(1) starts a loop that changes color
 * every timer seconds. Any other argument stops all coroutines and restores the default color.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BlinkingImage : MonoBehaviour
{
    [SerializeField] private Color defaultColor;
    [SerializeField] private Color blinkColor;
    private Image image;
    public float timer;

    private void Start()
    {
        image = GetComponent<Image>();
        image.color = defaultColor;
    }

    public void StartBlink(int x)
    {
        if (x == 1)
        {
            // Calling StartBlink(1) while already blinking starts a second loop beside the first.
            StartCoroutine(Blinking());
        }
        else
        {
            StopAllCoroutines();
            image.color = defaultColor;
        }
    }
    
    private IEnumerator Blinking()
    {
        while (true)
        {
            yield return new WaitForSeconds(timer);
            image.color = defaultColor;
            yield return new WaitForSeconds(timer);
            image.color = blinkColor;
        }
    }
}

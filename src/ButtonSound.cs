/*
 * Plays a click sound by cloning the AudioSource's object at this button's position.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
    public AudioSource buttonSound;
    public void PlayButtonSound()
    {
        Instantiate(buttonSound, transform.position, Quaternion.identity);
    }
}

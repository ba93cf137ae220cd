/*
 * Plays the IntensAnim clip when HeroStat takes damage, through a static entry point.
 */
using UnityEngine;

public class PostProcessing : MonoBehaviour
{
    private static Animation intensAnim;
    void Start()
    {
        intensAnim = GetComponent<Animation>();
    }

    public static void BaseDamagePostEff()
    {
        // Start must have run first, since intensAnim is only set there.
        intensAnim.Play("IntensAnim");
    }
}

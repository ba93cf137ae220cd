/*
 * Toggles a stats panel found by the name "StatInfo", playing its legacy Animation clips and a
 * sound, with isStatON tracking whether it is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticButton : MonoBehaviour
{
    private Animation statInfo;
    private AudioSource statInfoSound;

    private bool isStatON;

    private void Start()
    {
        isStatON = false;
        statInfo = (GameObject.Find("StatInfo")).GetComponent<Animation>(); //get animator on GO
        statInfoSound = (GameObject.Find("StatInfo")).GetComponent<AudioSource>();

        isStatON = false;
    }

    private void Update()
    {

    }

    /// <summary>
    /// Acts as a toggle: it plays "StatAnim" when the panel is closed and "StatAnimOFF" when it is
    /// open.
    /// </summary>
    public void StatButtonMethodON()
    {
        if (isStatON == false)
        {
            statInfo.Play("StatAnim");
            statInfoSound.Play();
            isStatON = true;
        }
        else
        {
            statInfo.Play("StatAnimOFF");
            statInfoSound.Play();
            isStatON = false;
        }

    }

    /// <summary>
    /// Closes the panel only if it is open, so calling it while closed does nothing.
    /// </summary>
    public void StatButtonMethodOFF()
    {
        if (isStatON == true)
        {
            statInfo.Play("StatAnimOFF");
            statInfoSound.Play();
            isStatON = false;
        }
    }
}

/*
 * Runs a reloadable armor ability. Start reads the reload time from PlayerPrefs, and Update counts
 * it down while filling the icon. ButtonDown, on the button, shows the armor object for 8 seconds
 * and restarts the countdown. A stored reload of 0 keeps the button disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Armor : MonoBehaviour
{
    private bool isArmorExist;
    private float setTimer;
    private float timer;
    public GameObject LaunchSound;
    public GameObject armor;
    private Image armorIcon;
    private Button armorButton;

    private void Start()
    {
        armorIcon = GameObject.Find("ArmorIcon").GetComponent<Image>();
        armorIcon.fillAmount = 0f;
        armorButton = GetComponent<Button>();
        armorButton.interactable = false;

        //Reload
        setTimer = PlayerPrefs.GetInt("ArmorReload");
        
        // Bool check
        isArmorExist = setTimer == 0 ? false : true;
        timer = setTimer;
    }
    
    private void Update()
    {
        if (isArmorExist)
        {
            if (timer <= 0)
            {
                timer = 0;
                armorButton.interactable = true;
            }
            else
            {
                // Adds deltaTime/setTimer each frame, so the icon fills as the timer empties; with
                // setTimer 10 it gains 0.1 per second.
                armorIcon.fillAmount += 1 / setTimer * Time.deltaTime;
                timer -= 1 * Time.deltaTime;
                armorButton.interactable = false;
            }
        }
        else
        {
            armorButton.interactable = false;
        }
    }

    public void ButtonDown()
    {
        Instantiate(LaunchSound);
        timer = setTimer;
        armorIcon.fillAmount = 0f;
        armor.SetActive(true);
        Invoke("AnimationEnd", 8);
    }

    public void AnimationEnd()
    {
        armor.SetActive(false);
    }
}

/*
 * Controls a reloadable special-weapon button. The reload time comes from PlayerPrefs, and a
 * radial icon fills as the weapon recharges. Pressing the button activates the weapon object for
 * eight seconds and restarts the reload.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClimaticWeapon : MonoBehaviour
{
    private bool isClimaticWeaponExist;
    private float setTimer;
    private float timer;
    public GameObject LaunchSound;
    private float workTime;
    public GameObject climaticWeapon;

    private Image climaticWeaponIcon;
    private Button climaticWeaponButton;

    void Start()
    {
        climaticWeaponIcon = GameObject.Find("ClimaticWeaponIcon").GetComponent<Image>();
        climaticWeaponIcon.fillAmount = 0;

        climaticWeaponButton = GetComponent<Button>();
        climaticWeaponButton.interactable = false;

        workTime = 8;
        setTimer = PlayerPrefs.GetInt("ClimaticWeaponReload");
        // A stored reload time of 0 means the weapon is not owned, and the button then stays
        // disabled.
        isClimaticWeaponExist = setTimer != 0 ? true : false;
        timer = setTimer;
    }

    // Update is called once per frame
    void Update()
    {
        if (isClimaticWeaponExist == true)
        {
            if (timer > 0)
            {
                // The fill grows by 1/setTimer per second, so it reaches 1 as the timer hits 0; a
                // 20-second reload, for example, adds 0.05 each second.
                climaticWeaponIcon.fillAmount += (1 / setTimer) * Time.deltaTime;
                timer -= 1 * Time.deltaTime;
                climaticWeaponButton.interactable = false;
            }
            else
            {
                timer = 0;
                climaticWeaponButton.interactable = true;
            }
        }
        else
        {
            climaticWeaponButton.interactable = false;
        }
        
    }
    public void ButtonDown()
    {
        Instantiate(LaunchSound);

        timer = setTimer;
        climaticWeaponIcon.fillAmount = 0;
        climaticWeapon.SetActive(true);

        Invoke("AnimationEnd", workTime);
    }

    public void AnimationEnd()
    {
        climaticWeapon.SetActive(false);
    }
}

using UnityEngine;
using UnityEngine.UI;

public class Freeze : MonoBehaviour
{
    private bool isFreezeExist = false;

    public bool freezeON;

    private float setTimer;
    private float timer;

    public GameObject LaunchSound;
    public GameObject freeze;
    private Image freezeIcon;
    private Button freezeButton;
    private MusicSound soundChanger;

    // Start is called before the first frame update
    void Start()
    {
        freezeIcon = GameObject.Find("FreezeIcon").GetComponent<Image>();
        freezeIcon.fillAmount = 0;

        freezeButton = GetComponent<Button>();
        freezeButton.interactable = false;

        // A saved reload of 0, the value for a missing key, disables the skill entirely.
        setTimer = PlayerPrefs.GetInt("FreezeReload");
        isFreezeExist = setTimer == 0 ? false : true;

        soundChanger = FindObjectOfType<MusicSound>();

        timer = setTimer;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFreezeExist == true)
        {
            if (timer > 0)
            {
                // Fill reaches 1 as timer reaches 0, e.g. reload 10 adds 0.1 per second.
                freezeIcon.fillAmount += 1.0f / setTimer * Time.deltaTime; //fill animation
                timer -= 1 * Time.deltaTime; //icon fill animation
                freezeButton.interactable = false;
            }
            else
            {
                // Clamps the timer so a negative value cannot shorten the next recharge.
                timer = 0;
                freezeButton.interactable = true;
            }
        }
        else
        {
            freezeButton.interactable = false;
        }
    }

    public void ButtonDown()
    {
        Instantiate(LaunchSound); //sound
        // Slowed time also slows the Invoke below, so 1 second lasts about 5.3 real seconds.
        Time.timeScale = 0.19f; //slow down time
        soundChanger.PauseON();

        timer = setTimer; //timer reset
        freezeIcon.fillAmount = 0; //icon reset

        freeze.SetActive(true); //sfx

        // Stays true for 0.5 seconds after normal speed returns, via BossVulnerable.
        freezeON = true; //skill start

        Invoke("AnimationEnd", 1f);
    }

    public void AnimationEnd()
    {
        Time.timeScale = 1f; //normal time restored
        freeze.SetActive(false);
        Invoke("BossVulnerable", 0.5f); //Boss back to normal and can be damaged after 0.5
        soundChanger.PauseOFF();
    }

    private void BossVulnerable()
    {
        freezeON = false; //skill end
    }
}

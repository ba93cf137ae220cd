/*
 * Drives a reloadable trap: a UI button charges over the reload time stored in PlayerPrefs, and
 * pressing it throws the trap's rigidbody upward with a random sideways push, then parks it again
 * after nine seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trap : MonoBehaviour {

    private float timeToBack = 9f;

    private bool isTrapExist;

    private float directionX;

    private float setTimer;
    private float timer;

    public GameObject LaunchSound;

    private Rigidbody2D trapRb;

    private Image trapIcon;

    private Button trapButton;

    public ParticleSystem trapParticles;

    private bool isTrapLaunched;

    void Start () {
        isTrapLaunched = false;

        trapRb = GameObject.Find("Trap").GetComponent<Rigidbody2D>();
        trapRb.transform.position = new Vector2(0, -0.12f);

        trapIcon = GameObject.Find("TrapIcon").GetComponent<Image>();
        trapIcon.fillAmount = 0;

        trapButton = GetComponent<Button>();
        trapButton.interactable = false;

        trapParticles.Stop();

        setTimer = PlayerPrefs.GetInt("TrapReload");
        // A saved reload of 0 means the trap is not owned, so the button stays disabled for good.
        isTrapExist = setTimer == 0 ? false : true;

        timer = setTimer;
    }

    private void Update()
    {
        // Rolled every frame so the impulse at launch gets a fresh sideways component in [-1.5,
        // 1.5].
        directionX = Random.Range(-1.5f, 1.5f);

        if (isTrapExist == true)
        {
            if (timer > 0)
            {
                // Fill rises by deltaTime/setTimer, e.g. a 5 s reload adds 0.2 per second and
                // reaches full as the timer hits 0.
                trapIcon.fillAmount += (1.0f / setTimer) * Time.deltaTime;
                timer -= 1.0f * Time.deltaTime;
                trapButton.interactable = false;
            }
            else
            {
                timer = 0;
                trapButton.interactable = true;
            }
        }
        if (isTrapLaunched == false)
        {
            trapRb.transform.position = new Vector2(0, -2.69f);
        }
    }

    /// <summary>
    /// Restarts the reload countdown right after launching.
    /// </summary>
    public void ButtonDown ()
    {
        Launch();
        timer = setTimer;
        trapIcon.fillAmount = 0;
    }

    private void Launch()
    {
        isTrapLaunched = true;

        Instantiate(LaunchSound);
        trapRb.AddForce(new Vector2(directionX, 1.3f), ForceMode2D.Impulse);
        Invoke("TrapGoBack", timeToBack);

        trapParticles.Play();
    }

    private void TrapGoBack()
    {
        isTrapLaunched = false;
        trapRb.transform.position = new Vector2(0, -2.69f);

        trapParticles.Stop();
    }
}

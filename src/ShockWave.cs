/*
 * Drives a shock-wave button whose charges are stored in PlayerPrefs under ShockWaveUpgradeLevel.
 * A press with charges left turns on the shockWave object, plays a launch sound, spends and saves
 * one charge, and locks the button. 3.5 seconds later Reloading hides the wave and unlocks the
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShockWave : MonoBehaviour
{
    public GameObject shockWave;
    private int shockWaveCounter;
    [SerializeField] private Text shockWaveCounterText;
    private Button shockWaveButton;
    private ColorBlock shockWaveButtonColor;

    public float shockWaveReloading = 3.5f;
    public GameObject LaunchSound;
    
    void Start()
    {
        shockWaveButton = GetComponent<Button>();
        shockWaveButtonColor = GetComponent<Button>().colors;
        shockWaveCounter = PlayerPrefs.GetInt("ShockWaveUpgradeLevel");
        shockWaveCounterText.text = shockWaveCounter.ToString();
        shockWaveButton.interactable = true;
        shockWaveReloading = 0;
    }

    void Update()
    {
        // This runs every frame, so the tint follows the counter at once.
        if (shockWaveCounter > 0)
        {
            shockWaveButtonColor.normalColor = new Color(0f, 1f, 0.0274f, 0.4627f);
            GetComponent<Button>().colors = shockWaveButtonColor;
        }
        else
        {
            shockWaveButtonColor.normalColor = new Color(1f, 1f, 1f);
            GetComponent<Button>().colors = shockWaveButtonColor;
            shockWaveButton.interactable = false;
        }
    }

    public void ButtonDown()
    {
        if (shockWaveCounter > 0)
        {
            shockWave.SetActive(true);
            Instantiate(LaunchSound);
            shockWaveCounter--;
            shockWaveCounterText.text = shockWaveCounter.ToString();
            
            PlayerPrefs.SetInt("ShockWaveUpgradeLevel", shockWaveCounter);
            shockWaveButton.interactable = false;
            // Reloading turns the button back on even at zero charges, but Update disables it
            // again on the next frame.
            Invoke("Reloading", 3.5f);
        }
    }

    private void Reloading()
    {
        shockWave.SetActive(false);
        shockWaveButton.interactable = true;
    }
}

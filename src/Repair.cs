/*
 * Handles a repair button whose charges are stored in PlayerPrefs under RepairUpgradeLevel. Each
 * press made while the hero has under 10 hp spends one charge, saves the new count and heals the
 * hero. Update tints the button green while charges remain and disables it at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Repair : MonoBehaviour
{
    private HeroStat addhp;
    public float hpTest;
    private Button repairButton;
    private ColorBlock repairButtonColor;
    private int repairCounter;
    [SerializeField] private Text repairCounterText;
    // Start is called before the first frame update
    void Start()
    {
        repairButton = GetComponent<Button>();
        repairButtonColor = GetComponent<Button>().colors;
        addhp = FindObjectOfType<HeroStat>();
        hpTest = HeroStat.hp;
        repairCounter = PlayerPrefs.GetInt("RepairUpgradeLevel");
        repairCounterText.text = repairCounter.ToString();
    }

    void Update()
    {
        if (repairCounter > 0)
        {
            repairButtonColor.normalColor = new Color(0f,1f,0.0274f,0.4627f);
            GetComponent<Button>().colors = repairButtonColor;
        }
        else
        {
            repairButtonColor.normalColor = new Color(1f,1f,1f);
            GetComponent<Button>().colors = repairButtonColor;
            repairButton.interactable = false;
        }
    }
    
    public void ButtonDown()
    {
        hpTest = HeroStat.hp;
        
        // Reads the static hp fresh on each press; at 10 or more the press does nothing and the
        // charge is kept.
        if (repairCounter > 0 && hpTest < 10)
        {
            repairCounter--;
            repairCounterText.text = repairCounter.ToString();
            // Saving at once makes spent charges persist into later scenes.
            PlayerPrefs.SetInt("RepairUpgradeLevel", repairCounter);
            addhp.Heal();
        }
    }
}

/*
 * Runs an upgrade shop whose coin total and item levels live in PlayerPrefs. LoadData fills the
 * state, an item button calls ItemBtnMethod, and that runs LevelChecker, AvailabilityChecker and
 * UpgradeBtnStatus in turn to fill the texts and enable or disable upgradeBtn. UpgradeBtnMethod
 * spends coins, raises the level and calls SaveData. totalCoinsChecker is kept at ten times
 * totalCoins; SaveData checks the pair and either writes the coin and item keys or shows
 * cheaterBanner and deletes all PlayerPrefs. currentIndex is shared by all of these helpers, so it
 * must be set first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUIENG : MonoBehaviour
{
    public int totalCoins;
    /// <summary>
    /// Must equal totalCoins * 10 whenever SaveData runs, or the save is wiped.
    /// </summary>
    public int totalCoinsChecker;
    public ShopDataENG shopData;

    public Text totalCoinsText;
    public Text itemNameText;
    public Text priceText;
    public Text reloadText;
    public Text descriptionText;
    /// <summary>
    /// One label per shop item, indexed like shopData.shopItems, showing "level / max level".
    /// </summary>
    public Text[] currentItemUpgradeText;

    public Button trapBtn;
    public Button armorBtn;
    public Button deceleratorBtn;
    public Button climaticBtn;
    public Button shockWaveBtn;
    public Button repairBtn;
    public Button upgradeBtn;

    /// <summary>
    /// Index into shopData.shopItems of the item shown last; upgradeBtn acts on it.
    /// </summary>
    private int currentIndex;

    private bool isAvailable;
    private bool isMaxLevel;

    public GameObject BuyEffect;
    public GameObject BuySound;
    public GameObject noMoneySound;

    public GameObject cheaterBanner;
    private bool isCheater = false;

    private void Start()
    {
        // Must run first so totalCoinsText below shows the loaded total.
        LoadData();

        currentIndex = 0;
        totalCoinsText.text = totalCoins.ToString();

        itemNameText.text = "";
        descriptionText.color = new Color(0.12f, 255f / 255f, 0f / 255f);
        descriptionText.text = TranslatedInternalText.newText[1];
        priceText.text = "";

        upgradeBtn.interactable = false;

        // The purchase is wired in code, so upgradeBtn needs no click handler in the Inspector.
        upgradeBtn.onClick.AddListener(() =>
        {
            UpgradeBtnMethod();
        });
    }


    /// <summary>
    /// Entry point for the item buttons; the argument is an index into shopData.shopItems.
    /// </summary>
    public void ItemBtnMethod(int currentINdex) //Buttons interact Method
    {
        currentIndex = currentINdex;

        itemNameText.text = shopData.shopItems[currentIndex].itemName;
        descriptionText.text = shopData.shopItems[currentIndex].itemDescription;
        // Reads the entry at currentLevel + 1, the next level, so itemLevel needs one entry past
        // the top level; LevelChecker's Length - 2 cap keeps that index in range.
        reloadText.text = TranslatedInternalText.newText[2] + shopData.shopItems[currentIndex].itemLevel[shopData.shopItems[currentIndex].currentLevel + 1].reload.ToString();

        // Order matters: each helper overwrites texts set before it, so the later one's text is
        // what shows.
        LevelChecker();
        AvailabilityChecker();
        UpgradeBtnStatus();
    }

    private void LevelChecker()
    {
        // The highest reachable level is itemLevel.Length - 2; for example, with 7 entries the
        // item maxes out at level 5 and is displayed as "3 / 5" while at level 3.
        if (shopData.shopItems[currentIndex].currentLevel < shopData.shopItems[currentIndex].itemLevel.Length - 2)
        {
            isMaxLevel = false;
        }
        else
        {
            isMaxLevel = true;
            descriptionText.text = TranslatedInternalText.newText[3];
            reloadText.text = "";
        }
    }

    private void AvailabilityChecker()
    {
        // Compares the coins held with the next level's cost; at max level this still reads the
        // last itemLevel entry.
        if (totalCoins >= shopData.shopItems[currentIndex].itemLevel[shopData.shopItems[currentIndex].currentLevel + 1].upgradeCost)
        {
            descriptionText.color = new Color(0.12f, 255f / 255f, 0f / 255f);
            isAvailable = true;
        }
        else
        {
            isAvailable = false;
        }
    }

    private void UpgradeBtnStatus()
    {
        // Enabled only when the item is affordable and not maxed; at max level the button stays
        // off and the price is blank.
        if (isAvailable == true && isMaxLevel == false)
        {
            descriptionText.color = new Color(0.12f, 255f / 255f, 0f / 255f);
            upgradeBtn.interactable = true;
            priceText.text = shopData.shopItems[currentIndex].itemLevel[shopData.shopItems[currentIndex].currentLevel + 1].upgradeCost.ToString() + TranslatedInternalText.newText[6];
        }
        else
        {
            upgradeBtn.interactable = false;
            priceText.text = "";
        }

        // Not-affordable case overrides the text: red description, price still shown, and a
        // no-money sound spawned.
        if (isAvailable == false && isMaxLevel == false)
        {
            upgradeBtn.interactable = false;
            descriptionText.color = new Color(255f / 255f, 0.3f, 51f / 255f);
            descriptionText.text = TranslatedInternalText.newText[4];
            reloadText.text = "";
            priceText.text = shopData.shopItems[currentIndex].itemLevel[shopData.shopItems[currentIndex].currentLevel + 1].upgradeCost.ToString() + TranslatedInternalText.newText[6];
            Instantiate(noMoneySound, transform.position, Quaternion.identity);
        }
    }

    private void UpgradeBtnMethod()
    {
        // Spends the next level's cost; the button is only enabled when this cost is at most
        // totalCoins.
        totalCoins -= shopData.shopItems[currentIndex].itemLevel[shopData.shopItems[currentIndex].currentLevel + 1].upgradeCost;
        // Keeps the checker in step: with 1500 coins (checker 15000) and a cost of 500, both
        // become 1000 and 10000, and 10000 / 10 = 1000 passes CheckValues.
        totalCoinsChecker -= (shopData.shopItems[currentIndex].itemLevel[shopData.shopItems[currentIndex].currentLevel + 1].upgradeCost * 10);
        totalCoinsText.text = totalCoins.ToString();

        // Raised after the cost is taken, because the cost lookup uses currentLevel + 1.
        shopData.shopItems[currentIndex].currentLevel++;

        itemNameText.text = "";
        descriptionText.color = new Color(0.12f, 255f / 255f, 0f / 255f);
        descriptionText.text = TranslatedInternalText.newText[5];
        reloadText.text = "";
        priceText.text = "";

        // Updates only this item's "level / max" label to the new level.
        currentItemUpgradeText[currentIndex].text = (shopData.shopItems[currentIndex].currentLevel).ToString() + " / " + (shopData.shopItems[currentIndex].itemLevel.Length - 2).ToString();

        upgradeBtn.interactable = false;
        Instantiate(BuyEffect, currentItemUpgradeText[currentIndex].transform.position, Quaternion.identity);
        Instantiate(BuySound, transform.position, Quaternion.identity);

        SaveData();
    }

    public void AdditionCoinsForVideo()
    {
        totalCoins += 1000;
        // The checker is recomputed from the new total, not increased by 10000, so any earlier
        // mismatch is replaced and the check in SaveData passes.
        totalCoinsChecker = totalCoins * 10;
        Debug.Log("Add: " + totalCoins.ToString() + "--" + totalCoinsChecker.ToString());

        totalCoinsText.text = totalCoins.ToString();
        itemNameText.text = "";
        descriptionText.color = new Color(0.12f, 255 / 255f, 0 / 255f);
        descriptionText.text = TranslatedInternalText.newText[1];
        reloadText.text = "";
        priceText.text = "";

        SaveData();
    }

    //SAVE DATA BLOCK

    public void SaveData()
    {
        // Sets isCheater before the branch below reads it.
        CheckValues(totalCoins, totalCoinsChecker);

        if (isCheater == false)
        {
            PlayerPrefs.SetInt("TotalCoins", totalCoins);
            PlayerPrefs.SetInt("TotalCoinsChecker", totalCoinsChecker);
            Debug.Log("Save: " + totalCoins.ToString() + "--" + totalCoinsChecker.ToString());

            PlayerPrefs.SetInt("TrapUpgradeLevel", shopData.shopItems[0].currentLevel);
            // Stores the reload of the level now owned; Freeze reads "FreezeReload" as its
            // cooldown and treats 0 as the skill not being available.
            PlayerPrefs.SetInt("TrapReload", shopData.shopItems[0].itemLevel[shopData.shopItems[0].currentLevel].reload);

            PlayerPrefs.SetInt("ArmorUpgradeLevel", shopData.shopItems[1].currentLevel);
            PlayerPrefs.SetInt("ArmorReload", shopData.shopItems[1].itemLevel[shopData.shopItems[1].currentLevel].reload);

            PlayerPrefs.SetInt("FreezeUpgradeLevel", shopData.shopItems[2].currentLevel);
            PlayerPrefs.SetInt("FreezeReload", shopData.shopItems[2].itemLevel[shopData.shopItems[2].currentLevel].reload);

            PlayerPrefs.SetInt("ClimaticWeaponLevel", shopData.shopItems[3].currentLevel);
            PlayerPrefs.SetInt("ClimaticWeaponReload", shopData.shopItems[3].itemLevel[shopData.shopItems[3].currentLevel].reload);

            PlayerPrefs.SetInt("ShockWaveUpgradeLevel", shopData.shopItems[4].currentLevel);
            // Items 4 and 5 store only their level, with no reload key.
            PlayerPrefs.SetInt("RepairUpgradeLevel", shopData.shopItems[5].currentLevel);
        }
        else
        {
            // On a mismatch all PlayerPrefs keys are deleted, not just the shop's.
            PlayerPrefs.DeleteAll();
        }
    }

    private void LoadData()
    {
        totalCoins = PlayerPrefs.GetInt("TotalCoins");
        // The checker is rebuilt from the stored coins; the saved "TotalCoinsChecker" key is not
        // read back here.
        totalCoinsChecker = totalCoins * 10;
        Debug.Log("Start: " + totalCoins.ToString() + "--" + totalCoinsChecker.ToString());

        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts every item at
        // level 0.
        shopData.shopItems[0].currentLevel = PlayerPrefs.GetInt("TrapUpgradeLevel");
        shopData.shopItems[1].currentLevel = PlayerPrefs.GetInt("ArmorUpgradeLevel");
        shopData.shopItems[2].currentLevel = PlayerPrefs.GetInt("FreezeUpgradeLevel");
        shopData.shopItems[3].currentLevel = PlayerPrefs.GetInt("ClimaticWeaponLevel");
        shopData.shopItems[4].currentLevel = PlayerPrefs.GetInt("ShockWaveUpgradeLevel");
        shopData.shopItems[5].currentLevel = PlayerPrefs.GetInt("RepairUpgradeLevel");

        for (int i = 0; i < shopData.shopItems.Length; i++)
        {
            // Assumes currentItemUpgradeText has at least as many labels as there are shop items.
            currentItemUpgradeText[i].text = (shopData.shopItems[i].currentLevel).ToString() + " / " + (shopData.shopItems[i].itemLevel.Length - 2).ToString();
        }
    }

    private void CheckValues(int totalCoins, int totalCoinsChecker)
    {
        // Integer division; 15000 / 10 gives 1000, so a total of 1000 matches.
        int toDouble = totalCoinsChecker / 10;
        Debug.Log("CheckData: " + totalCoins.ToString() + "--" + toDouble.ToString());

        if (totalCoins != toDouble)
        {
            DeathScreen();
        }
        else
        {
            cheaterBanner.SetActive(false);

            isCheater = false;
        }
    }

    /// <summary>
    /// Marks the pair as inconsistent and shows cheaterBanner; SaveData then takes the delete
    /// branch.
    /// </summary>
    private void DeathScreen()
    {
        isCheater = true;
        cheaterBanner.SetActive(true);
        Debug.Log("Cheter Detected");
    }
}

/*
 * Drives the shop panel under xUnit. Each test seeds PlayerPrefs, builds a shop through OpenShop,
 * calls its item, upgrade or coin methods, and checks the texts, the upgrade button and the saved
 * keys. OpenShop ends with one frame, so the prefs set before it are what that frame's start-up
 * reads. BuysTrapLevelTwo holds the purchase checks shared by the English and Russian shop types,
 * which differ only in the expected price text. Private fields are read and written by name
 * through Get and Set, so renaming one of those fields breaks these tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : EngineTest
{
    /// <summary>
    /// The order fixes the item indexes used below: 0 is Trap, 1 Armor, 5 Repair. It also fixes the
    /// order of the currentItemUpgradeText array.
    /// </summary>
    static readonly string[] Names = { "Trap", "Armor", "Freeze", "Climatic weapon", "Shock wave", "Repair" };
    /// <summary>
    /// These are the only four weapons whose reload is saved. Shock wave and Repair are checked
    /// through their level keys alone.
    /// </summary>
    static readonly string[] ReloadKeys = { "TrapReload", "ArmorReload", "FreezeReload", "ClimaticWeaponReload" };

    /// <summary>
    /// The shop panel as the menu scene joins it: six items of six level entries (the last two never
    /// reached, so the max is 4), each level's cost and reload as the inspector fills them.
    /// </summary>
    static T OpenShop<T>() where T : MonoBehaviour
    {
        EngineHost.Open(0);
        Level.Common();
        // Level entry costs are 0, 100, 200, 400 and 800, and reload is 24 - 4 * level, with level
        // 0 forced to 0. Level 1 therefore gets reload 20 and level 2 gets 16. That is why Trap at
        // level 1 shows the next level's price of 200 and reload of 16.
        var items = Names.Select(name => new ShopItemENG
        {
            itemName = name,
            itemDescription = name + " description",
            itemLevel = new[] { 0, 100, 200, 400, 800, 0 }
                .Select((cost, level) => new ItemInfoENG { upgradeCost = cost, reload = level == 0 ? 0 : 24 - 4 * level }).ToArray(),
        }).ToArray();
        var shop = Level.Add<T>("Shop");
        // The two shop types take different data classes in shopData, so the concrete type picks
        // the wrapper. Both wrappers share one item array.
        if (shop is ShopUIENG) shop.Set("shopData", new ShopDataENG { shopItems = items });
        else shop.Set("shopData", new ShopDataRU { shopItems = items });
        foreach (var text in new[] { "totalCoinsText", "itemNameText", "priceText", "reloadText", "descriptionText" })
            shop.Set(text, Level.Add<Text>(text));
        shop.Set("currentItemUpgradeText", Names.Select(name => Level.Add<Text>(name + " level")).ToArray());
        shop.Set("upgradeBtn", Level.Add<Button>("Upgrade"));
        shop.Set("BuyEffect", Level.Effect("BuyEffect")).Set("BuySound", Level.Sound("BuySound"))
            .Set("noMoneySound", Level.Sound("NoMoney")).Set("cheaterBanner", Level.Panel("CheaterBanner", false));
        // Runs one frame so the shop starts and fills its texts from the saved prefs before any
        // assertion.
        EngineHost.Frame();
        return shop;
    }

    static string Text(object shop, string field) => shop.Get<Text>(field).text;

    static void BuysTrapLevelTwo(MonoBehaviour shop, string price)
    {
        // At level 1 with 1000 coins, Trap reads "1 / 4", the unsaved Repair reads "0 / 4", and
        // the button stays off until an item is chosen.
        Assert.Equal("1000", Text(shop, "totalCoinsText"));
        Assert.Equal("1 / 4", shop.Get<Text[]>("currentItemUpgradeText")[0].text);
        Assert.Equal("0 / 4", shop.Get<Text[]>("currentItemUpgradeText")[5].text);
        Assert.False(shop.Get<Button>("upgradeBtn").interactable);

        shop.SendMessage("ItemBtnMethod", 0);
        Assert.Equal("Trap", Text(shop, "itemNameText"));
        Assert.Equal("Trap description", Text(shop, "descriptionText"));
        // The reload text is newText[2] followed by the next level's reload, 16.
        Assert.Equal(TranslatedInternalText.newText[2] + "16", Text(shop, "reloadText"));
        Assert.Equal(price, Text(shop, "priceText"));
        Assert.True(shop.Get<Button>("upgradeBtn").interactable);

        // Level 2 costs 200, so 1000 falls to 800. The checker key holds ten times the coins,
        // 8000.
        shop.Get<Button>("upgradeBtn").onClick.Invoke();
        Assert.Equal("800", Text(shop, "totalCoinsText"));
        Assert.Equal("2 / 4", shop.Get<Text[]>("currentItemUpgradeText")[0].text);
        // A finished purchase swaps the description for newText[5] and turns the button off again.
        Assert.Equal(TranslatedInternalText.newText[5], Text(shop, "descriptionText"));
        Assert.False(shop.Get<Button>("upgradeBtn").interactable);
        Assert.Equal(800, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(8000, PlayerPrefs.GetInt("TotalCoinsChecker"));
        Assert.Equal(2, PlayerPrefs.GetInt("TrapUpgradeLevel"));
        Assert.Equal(16, PlayerPrefs.GetInt("TrapReload"));
        Assert.NotNull(GameObject.Find("BuySound(Clone)"));
    }

    [Fact]
    public void S1_EnglishShopSellsAnUpgrade()
    {
        PlayerPrefs.SetInt("TotalCoins", 1000);
        PlayerPrefs.SetInt("TrapUpgradeLevel", 1);
        BuysTrapLevelTwo(OpenShop<ShopUIENG>(), "200 FP-COINS");
    }

    [Fact]
    public void S1_RussianShopSellsAnUpgrade()
    {
        // LanguageIndex 2 is set alongside the Russian shop type, and only the price suffix in the
        // expected text changes.
        PlayerPrefs.SetInt("LanguageIndex", 2);
        PlayerPrefs.SetInt("TotalCoins", 1000);
        PlayerPrefs.SetInt("TrapUpgradeLevel", 1);
        BuysTrapLevelTwo(OpenShop<ShopUIRU>(), "200 FP-коинов");
    }

    [Fact]
    public void TooDearShowsNotEnoughAndMaxShowsMax()
    {
        // 150 coins cannot pay Armor's level 2 cost of 200. Repair saved at 4 is already at the
        // max.
        PlayerPrefs.SetInt("TotalCoins", 150);
        PlayerPrefs.SetInt("ArmorUpgradeLevel", 1);
        PlayerPrefs.SetInt("RepairUpgradeLevel", 4);
        var shop = OpenShop<ShopUIENG>();
        shop.ItemBtnMethod(1);
        // When the item is too dear, the description shows newText[4] in red, the price stays
        // visible, the reload is blank and the NoMoney sound is spawned.
        Assert.Equal(TranslatedInternalText.newText[4], shop.descriptionText.text);
        Assert.Equal(new Color(1f, 0.3f, 0.2f), shop.descriptionText.color);
        Assert.Equal("200 FP-COINS", shop.priceText.text);
        Assert.Equal("", shop.reloadText.text);
        Assert.False(shop.upgradeBtn.interactable);
        Assert.NotNull(GameObject.Find("NoMoney(Clone)"));

        shop.ItemBtnMethod(5);
        // At the max level, newText[3] is shown and both the price and reload are blank.
        Assert.Equal(TranslatedInternalText.newText[3], shop.descriptionText.text);
        Assert.Equal("", shop.priceText.text);
        Assert.Equal("", shop.reloadText.text);
        Assert.False(shop.upgradeBtn.interactable);
    }

    [Fact]
    public void BuyingSavesEveryWeaponsKeys()
    {
        // With no saved levels, each of the six items buys level 1 for 100, so 1000 - 600 = 400.
        // Each reload key gets level 1's reload of 20. The climatic weapon's level key is
        // ClimaticWeaponLevel, without "Upgrade".
        PlayerPrefs.SetInt("TotalCoins", 1000);
        var shop = OpenShop<ShopUIENG>();
        for (int item = 0; item < 6; item++)
        {
            shop.ItemBtnMethod(item);
            shop.upgradeBtn.onClick.Invoke();
        }
        Assert.Equal(400, shop.totalCoins);
        foreach (var key in ReloadKeys) Assert.Equal(20, PlayerPrefs.GetInt(key));
        foreach (var key in new[] { "TrapUpgradeLevel", "ArmorUpgradeLevel", "FreezeUpgradeLevel", "ClimaticWeaponLevel", "ShockWaveUpgradeLevel", "RepairUpgradeLevel" })
            Assert.Equal(1, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void VideoAddsAThousandAndSaves()
    {
        // 50 + 1000 = 1050, and the checker is ten times that, 10500.
        PlayerPrefs.SetInt("TotalCoins", 50);
        var shop = OpenShop<ShopUIENG>();
        shop.AdditionCoinsForVideo();
        Assert.Equal("1050", shop.totalCoinsText.text);
        Assert.Equal(1050, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(10500, PlayerPrefs.GetInt("TotalCoinsChecker"));
    }

    [Fact]
    public void AMismatchedCheckerShowsTheBannerAndWipesTheSaves()
    {
        // Coins are set to 99999 without updating the checker, so SaveData sees a mismatch. It
        // shows the banner and deletes the saves, including the unrelated LanguageIndex.
        PlayerPrefs.SetInt("TotalCoins", 500);
        PlayerPrefs.SetInt("LanguageIndex", 1);
        var shop = OpenShop<ShopUIENG>();
        shop.totalCoins = 99999;
        shop.SaveData();
        Assert.True(shop.cheaterBanner.activeSelf);
        Assert.False(PlayerPrefs.HasKey("TotalCoins"));
        Assert.False(PlayerPrefs.HasKey("LanguageIndex"));

        // A later video reward starts from the in-memory 99999, saves 100999 and hides the banner.
        shop.AdditionCoinsForVideo();
        Assert.False(shop.cheaterBanner.activeSelf);
        Assert.Equal(100999, PlayerPrefs.GetInt("TotalCoins"));
    }
}

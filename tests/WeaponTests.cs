/*
 * Exercises each weapon button in a built level under simulated time. Weapon creates the icon
 * Image under its expected name plus a Button named after the weapon type that carries the weapon
 * component. Tests fill the remaining fields, call Begin and advance time with Run. Reloading
 * weapons read their reload seconds from PlayerPrefs, and the icon fill follows reload progress.
 * Shock wave and repair instead spend charges saved in their upgrade-level keys, updating a
 * counter text.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests : EngineTest
{
    Level level;

    /// <summary>A level with its weapon panel: the icons the weapons look up and one button per weapon.</summary>
    T Weapon<T>(string icon) where T : MonoBehaviour
    {
        EngineHost.Open(1);
        level = Level.Build(false);
        Level.Add<Image>(icon);
        // The button is named after the type, for example "TrapButton".
        return Level.Add<Button>(typeof(T).Name + "Button").gameObject.AddComponent<T>();
    }

    static Image Icon(string name) => GameObject.Find(name).GetComponent<Image>();

    [Fact]
    public void W1_TheTrapReloadsLaunchesAndComesBack()
    {
        // With a 3 s reload, 1.5 s fills the icon to 0.5, checked to one decimal. At 3.1 s the
        // icon is full and the button is on. The trap rests at (0, -2.69).
        PlayerPrefs.SetInt("TrapReload", 3);
        var trap = Weapon<Trap>("TrapIcon");
        trap.trapParticles = Level.Add<ParticleSystem>("TrapParticles");
        trap.LaunchSound = Level.Sound("Launch");
        Begin(level);
        Run(1.5f);
        Assert.Equal(0.5f, Icon("TrapIcon").fillAmount, 1);
        Assert.False(trap.GetComponent<Button>().interactable);
        Run(1.6f);
        Assert.Equal(1f, Icon("TrapIcon").fillAmount);
        Assert.True(trap.GetComponent<Button>().interactable);
        Assert.Equal(new Vector3(0, -2.69f), level.trap.transform.position);

        // Launching empties the icon, plays the particles and moves the trap up at 1.3. After 9.1
        // s in total it is back at rest with the particles stopped.
        trap.ButtonDown();
        Assert.Equal(0f, Icon("TrapIcon").fillAmount);
        Assert.True(trap.trapParticles.isPlaying);
        Assert.Equal(1.3f, level.trap.GetComponent<Rigidbody2D>().velocity.y, 3);
        Run(1);
        Assert.False(trap.GetComponent<Button>().interactable);
        Assert.True(level.trap.transform.position.y > -1.5f);
        Run(8.1f);
        Assert.Equal(new Vector3(0, -2.69f), level.trap.transform.position);
        Assert.False(trap.trapParticles.isPlaying);
    }

    [Fact]
    public void W2_ArmorStaysUpEightSecondsAndBlinksOnRockets()
    {
        // With a 2 s reload the armor is ready at 2.1 s. The 6 by 1 shield collider covers the
        // rocket spawned at the origin.
        PlayerPrefs.SetInt("ArmorReload", 2);
        var armor = Weapon<Armor>("ArmorIcon");
        armor.LaunchSound = Level.Sound("Launch");
        armor.armor = Level.Add<SpriteRenderer>("ArmorShield").gameObject;
        armor.armor.AddComponent<BoxCollider2D>().size = new Vector2(6, 1);
        armor.armor.AddComponent<ArmorBlink>();
        armor.armor.SetActive(false);
        Begin(level);
        Run(2.1f);
        Assert.True(armor.GetComponent<Button>().interactable);
        armor.ButtonDown();
        Assert.True(armor.armor.activeSelf);
        Assert.Equal(0f, Icon("ArmorIcon").fillAmount);

        // A rocket tagged Rocket-1 makes the shield's material switch to RocketBlink within 0.1 s
        // and back after 0.2 s more. The shield is gone 8.1 s after launch.
        var rocket = Level.Enemy<ProjectileStandart>("Rocket", 5, 1, 0f);
        rocket.tag = "Rocket-1";
        Object.Instantiate(rocket, Vector3.zero, Quaternion.identity);
        Run(0.1f);
        Assert.Equal("RocketBlink", armor.armor.GetComponent<SpriteRenderer>().material.name);
        Run(0.2f);
        Assert.Equal("Sprites-Default", armor.armor.GetComponent<SpriteRenderer>().material.name);
        Run(7.8f);
        Assert.False(armor.armor.activeSelf);
    }

    [Fact]
    public void W3_FreezeSlowsTimeForAScaledSecond()
    {
        PlayerPrefs.SetInt("FreezeReload", 1);
        var freeze = Weapon<Freeze>("FreezeIcon");
        freeze.LaunchSound = Level.Sound("Launch");
        freeze.freeze = Level.Panel("FreezeEffect", false);
        Begin(level);
        Run(1.1f);
        freeze.ButtonDown();
        // Freeze sets time scale to 0.19, shows the effect and switches to the pause snapshot.
        Assert.Equal(0.19f, Time.timeScale);
        Assert.True(freeze.freeze.activeSelf && freeze.freezeON);
        Assert.Same(level.pauseOn, level.mixer.currentSnapshot);
        // At 0.19, 5 s of run time is 0.95 scaled seconds and 5.4 s is about 1.03, bracketing the
        // one scaled second named in the test.
        Run(5);
        Assert.Equal(0.19f, Time.timeScale);
        Run(0.4f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(freeze.freeze.activeSelf);
        Assert.Same(level.pauseOff, level.mixer.currentSnapshot);
        // freezeON outlasts the restored time scale briefly and clears within another 0.55 s.
        Assert.True(freeze.freezeON);
        Run(0.55f);
        Assert.False(freeze.freezeON);
    }

    [Fact]
    public void W4_TheClimaticWeaponWorksEightSeconds()
    {
        // With a 4 s reload the button is still off at 3.9 s and on at 4.1 s. The storm then stays
        // active between 7.9 s and 8.1 s.
        PlayerPrefs.SetInt("ClimaticWeaponReload", 4);
        var weapon = Weapon<ClimaticWeapon>("ClimaticWeaponIcon");
        weapon.LaunchSound = Level.Sound("Launch");
        weapon.climaticWeapon = Level.Panel("Storm", false);
        Begin(level);
        Run(3.9f);
        Assert.False(weapon.GetComponent<Button>().interactable);
        Run(0.2f);
        Assert.True(weapon.GetComponent<Button>().interactable);
        weapon.ButtonDown();
        Assert.True(weapon.climaticWeapon.activeSelf);
        Run(7.9f);
        Assert.True(weapon.climaticWeapon.activeSelf);
        Run(0.2f);
        Assert.False(weapon.climaticWeapon.activeSelf);
    }

    [Fact]
    public void NothingBoughtKeepsEveryReloadingButtonOff()
    {
        // No reload keys are saved here. All four buttons stay off after 5 s, and the freeze icon
        // stays empty.
        var trap = Weapon<Trap>("TrapIcon");
        trap.trapParticles = Level.Add<ParticleSystem>("TrapParticles");
        Level.Add<Image>("ArmorIcon");
        Level.Add<Image>("FreezeIcon");
        Level.Add<Image>("ClimaticWeaponIcon");
        var buttons = new MonoBehaviour[] { trap, Level.Add<Button>("A").gameObject.AddComponent<Armor>(),
            Level.Add<Button>("F").gameObject.AddComponent<Freeze>(), Level.Add<Button>("C").gameObject.AddComponent<ClimaticWeapon>() };
        Begin(level);
        Run(5);
        foreach (var b in buttons) Assert.False(b.GetComponent<Button>().interactable);
        Assert.Equal(0f, Icon("FreezeIcon").fillAmount);
    }

    [Fact]
    public void W5_EachShockWaveSpendsASavedCharge()
    {
        // Two saved charges show as "2". Each press decrements both the saved key and the text.
        PlayerPrefs.SetInt("ShockWaveUpgradeLevel", 2);
        var wave = Weapon<ShockWave>("ShockWaveIcon").Set("shockWaveCounterText", Level.Add<Text>("Charges"));
        wave.shockWave = Level.Panel("Wave", false);
        wave.LaunchSound = Level.Sound("Launch");
        Begin(level);
        var button = wave.GetComponent<Button>();
        Assert.Equal("2", GameObject.Find("Charges").GetComponent<Text>().text);
        wave.ButtonDown();
        Assert.True(wave.shockWave.activeSelf);
        Assert.False(button.interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("ShockWaveUpgradeLevel"));
        Assert.Equal("1", GameObject.Find("Charges").GetComponent<Text>().text);
        // The wave ends within 3.6 s and the button comes back while charges remain.
        Run(3.6f);
        Assert.False(wave.shockWave.activeSelf);
        Assert.True(button.interactable);
        wave.ButtonDown();
        Assert.Equal(0, PlayerPrefs.GetInt("ShockWaveUpgradeLevel"));
        // With 0 charges the button stays off with a white normal colour, and a further press
        // shows no wave.
        Run(3.6f);
        Assert.False(button.interactable);
        Assert.Equal(new Color(1, 1, 1), button.colors.normalColor);
        wave.ButtonDown();
        Assert.False(wave.shockWave.activeSelf);
    }

    [Fact]
    public void W6_RepairHealsOnlyADamagedBase()
    {
        // One charge is saved. Pressing at full health spends nothing and leaves the button on.
        PlayerPrefs.SetInt("RepairUpgradeLevel", 1);
        var repair = Weapon<Repair>("RepairIcon").Set("repairCounterText", Level.Add<Text>("Repairs"));
        Begin(level);
        repair.ButtonDown();
        Assert.Equal(1, PlayerPrefs.GetInt("RepairUpgradeLevel"));
        Assert.True(repair.GetComponent<Button>().interactable);

        // After 6 damage a repair brings hp to 9 and spends the last charge. The button turns off
        // by the next frame, and a further press does not heal.
        level.hero.Damage(6);
        repair.ButtonDown();
        Assert.Equal(9, HeroStat.hp);
        Assert.Equal(0, PlayerPrefs.GetInt("RepairUpgradeLevel"));
        Assert.Equal("0", GameObject.Find("Repairs").GetComponent<Text>().text);
        EngineHost.Frame();
        Assert.False(repair.GetComponent<Button>().interactable);
        repair.ButtonDown();
        Assert.Equal(9, HeroStat.hp);
    }
}

/*
 * Checks the main menu and what it leads to: scene loading through the fade transition, menu
 * buttons, language switching, the level map, player statistics, outbound links and the animated
 * decorations. Each test opens a scene with a sceneLoaded handler that rebuilds the common objects
 * and binds scene. That keeps scene pointing at the latest load, while older references die with
 * their scene. Menu scripts are added with Level.Add after the load, and a Frame lets their
 * start-up code run before the checks. Scene changes finish only through FadeOver.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// Rebound by every sceneLoaded handler in this class. M1 keeps the old value in menu so it can
    /// check that it is destroyed.
    /// </summary>
    Level scene;

    /// <summary>Every scene the tests open holds what every scene holds.</summary>
    void OpenMenu(int buildIndex = 0)
    {
        SceneManager.sceneLoaded += (s, mode) => scene = Level.Common();
        EngineHost.Open(buildIndex);
        EngineHost.Frame();
    }

    [Fact]
    public void M1_LoadLevelSwitchesAfterTheClosingFade()
    {
        OpenMenu();
        var menu = scene;
        // LoadLevel only begins the change: it sets the mixer to pauseOn, turns the blocking panel
        // on and sets the "sceneClosing" trigger.
        menu.transition.LoadLevel(2);
        Assert.Same(menu.pauseOn, menu.mixer.currentSnapshot);
        Assert.True(menu.blockingPanel.activeSelf);
        Assert.Contains("sceneClosing", menu.transition.GetComponent<Animator>().triggers);
        // Two seconds of play do not change the scene, because the load waits for the closing
        // fade.
        Run(2);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        // After the fade, scene 2 is active and the old transition is destroyed. The new
        // transition opens with "sceneOpening", the mixer is back on pauseOff and the blocking
        // panel is off.
        FadeOver(scene);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(menu.transition == null);
        Assert.Contains("sceneOpening", scene.transition.GetComponent<Animator>().triggers);
        Assert.Same(scene.pauseOff, scene.mixer.currentSnapshot);
        Assert.False(scene.blockingPanel.activeSelf);
    }

    [Fact]
    public void NewGameChallengeAndExitPickTheirWay()
    {
        OpenMenu();
        // NewGame goes to scene 1 and Challenge to scene 9. Exit asks the host to quit.
        scene.transition.NewGame();
        FadeOver(scene);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        scene.transition.Challenge();
        FadeOver(scene);
        Assert.Equal(9, SceneManager.GetActiveScene().buildIndex);
        scene.transition.Exit();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void TimeScaleResetAndButtonSound()
    {
        OpenMenu();
        // Time is frozen first, so the test shows MenuTimeScaleReset restoring 1 within one frame.
        Time.timeScale = 0;
        Level.Add<MenuTimeScaleReset>("MenuTimeScaleReset");
        var button = Level.Add<ButtonSound>("Button");
        // The check afterwards looks at the AudioSource on the "Click sound(Clone)" object.
        button.buttonSound = Level.Sound("Click sound").GetComponent<AudioSource>();
        EngineHost.Frame();
        Assert.Equal(1f, Time.timeScale);
        button.PlayButtonSound();
        Assert.True(GameObject.Find("Click sound(Clone)").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void M2_RussianIsSavedAndTheReloadedSceneSpeaksIt()
    {
        // building shows that the handler ran for this load before the first checks.
        var building = true;
        SceneManager.sceneLoaded += (s, mode) =>
        {
            scene = Level.Common();
            // TextIndex holds both strings. The scene shows eng until Russian is saved.
            var text = Level.Add<Text>("Title").gameObject.AddComponent<TextIndex>();
            text.eng = "Play";
            text.rus = "Играть";
            var changer = Level.Add<ShopUILanguageChanger>("ShopUILanguageChanger");
            changer.shopUIEng = new GameObject("ShopENG");
            changer.shopUIRu = new GameObject("ShopRU");
            Level.Add<Translater>("Translater");
            building = false;
        };
        EngineHost.Open(0);
        EngineHost.Frame();
        Assert.False(building);
        Assert.Equal("Play", GameObject.Find("Title").GetComponent<Text>().text);
        // Entry 8 of TranslatedInternalText.newText reads "SCORE: " in English and switches to the
        // Russian label with the language.
        Assert.Equal("SCORE: ", TranslatedInternalText.newText[8]);
        // GameObject.Find sees only active objects, so null here means the Russian shop is
        // inactive or gone.
        Assert.Null(GameObject.Find("ShopRU"));
        Assert.NotNull(GameObject.Find("ShopENG"));

        // Russian saves LanguageIndex 2 and reloads. The reloaded scene shows the rus text and
        // keeps only the Russian shop.
        GameObject.Find("Translater").GetComponent<Translater>().Russian();
        Assert.Equal(2, PlayerPrefs.GetInt("LanguageIndex"));
        FadeOver(scene);
        Assert.Equal("Играть", GameObject.Find("Title").GetComponent<Text>().text);
        Assert.Equal("ОЧКИ: ", TranslatedInternalText.newText[8]);
        Assert.Null(GameObject.Find("ShopENG"));
        Assert.NotNull(GameObject.Find("ShopRU"));

        // English saves LanguageIndex 1, and after the reload the title reads "Play" again.
        GameObject.Find("Translater").GetComponent<Translater>().English();
        FadeOver(scene);
        Assert.Equal(1, PlayerPrefs.GetInt("LanguageIndex"));
        Assert.Equal("Play", GameObject.Find("Title").GetComponent<Text>().text);
    }

    LevelManager levels;
    /// <summary>
    /// LevelManager is given this sprite as "locked". OpenButtons checks that every locked button
    /// shows exactly this instance.
    /// </summary>
    Sprite lockSprite = new Sprite();

    void OpenLevelMap(int saved)
    {
        // SaveLevel is written before the scene opens, so it is already in place when LevelManager
        // starts.
        PlayerPrefs.SetInt("SaveLevel", saved);
        SceneManager.sceneLoaded += (s, mode) =>
        {
            scene = Level.Common();
            levels = Level.Add<LevelManager>("LevelsCanvas").Set("locked", lockSprite);
            levels.salut = Level.Effect("Salut");
            // Eleven level buttons, added in order as children of LevelsCanvas, so child index i
            // is level i + 1.
            for (int i = 0; i < 11; i++)
            {
                var button = Level.Add<Button>("Level " + (i + 1));
                button.gameObject.AddComponent<Image>();
                button.transform.SetParent(levels.transform);
            }
            // The cheat's salute is expected at this button's position.
            Level.Add<Button>("CHEATButton").transform.position = new Vector3(3, 4);
        };
        EngineHost.Open(0);
        EngineHost.Frame();
    }

    /// <summary>
    /// Counts interactable buttons, and checks that each locked one shows lockSprite.
    /// </summary>
    int OpenButtons()
    {
        int open = 0;
        for (int i = 0; i < levels.transform.childCount; i++)
        {
            var child = levels.transform.GetChild(i);
            if (child.GetComponent<Button>().interactable) open++;
            else Assert.Same(lockSprite, child.GetComponent<Image>().sprite);
        }
        return open;
    }

    [Fact]
    public void M4_TheLevelMapOpensTheSavedLevels()
    {
        OpenLevelMap(3);
        // With 3 saved, exactly buttons 1 to 3 are open.
        Assert.Equal(3, OpenButtons());
        Assert.True(levels.transform.GetChild(2).GetComponent<Button>().interactable);
        Assert.False(levels.transform.GetChild(3).GetComponent<Button>().interactable);
    }

    /// <summary>
    /// Nothing saved still opens level 1, and 6 saved opens 7. unlockedLevelNumber follows the same
    /// count.
    /// </summary>
    [Theory]
    [InlineData(0, 1)]
    [InlineData(6, 7)]
    public void NothingSavedOpensOneAndSixOpensSeven(int saved, int open)
    {
        OpenLevelMap(saved);
        Assert.Equal(open, OpenButtons());
        Assert.Equal(open, LevelManager.unlockedLevelNumber);
    }

    [Fact]
    public void ResetWipesTheSavesAndReloads()
    {
        OpenLevelMap(5);
        PlayerPrefs.SetInt("TotalCoins", 300);
        var before = levels;
        // Reset deletes saved keys at once. The old manager is gone two frames later, and the
        // reloaded map opens only level 1.
        levels.Reset();
        Assert.False(PlayerPrefs.HasKey("TotalCoins"));
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.True(before == null);
        Assert.Equal(1, OpenButtons());
    }

    [Fact]
    public void CheatSavesElevenAndFiresTheSalute()
    {
        OpenLevelMap(2);
        // CHEAT saves 11, spawns the salute at (3, 4) and reloads with all eleven buttons open.
        levels.CHEAT();
        Assert.Equal(11, PlayerPrefs.GetInt("SaveLevel"));
        Assert.Equal(new Vector3(3, 4), GameObject.Find("Salut(Clone)").transform.position);
        FadeOver(scene);
        Assert.Equal(11, OpenButtons());
    }

    PlayerStatictic OpenStatistics()
    {
        OpenMenu();
        var info = Level.Add<Animation>("StatInfo");
        // playOnAwake is off, so the sound only counts as playing once StatisticButton starts it.
        info.gameObject.AddComponent<AudioSource>().playOnAwake = false;
        Level.Add<StatisticButton>("StatisticButton");
        var stat = Level.Add<PlayerStatictic>("PlayerStatistic");
        stat.accuracy = Level.Add<Text>("Accuracy");
        stat.destroyed = Level.Add<Text>("Destroyed");
        stat.challengeRecordNumber = Level.Add<Text>("ChallengeRecord");
        EngineHost.Frame();
        return stat;
    }

    [Fact]
    public void M5_StatisticsShowWhatWasSaved()
    {
        // Accuracy is hits over clicks: 45 / 60 shows as "75 %".
        PlayerPrefs.SetInt("ClickCounter", 60);
        PlayerPrefs.SetInt("HitCounter", 45);
        PlayerPrefs.SetInt("DestroyedEnemiesCounter", 30);
        PlayerPrefs.SetInt("ChallengeMax", 120);
        var stat = OpenStatistics();
        Assert.Equal("75 %", stat.accuracy.text);
        Assert.Equal("30", stat.destroyed.text);
        Assert.Equal("120", stat.challengeRecordNumber.text);

        var button = GameObject.Find("StatisticButton").GetComponent<StatisticButton>();
        var info = GameObject.Find("StatInfo").GetComponent<Animation>();
        // ON toggles: the first call plays "StatAnim" with sound and the second plays
        // "StatAnimOFF". OFF after a close adds nothing, while OFF after an open closes it.
        button.StatButtonMethodON();
        Assert.Equal("StatAnim", info.played[^1]);
        Assert.True(info.GetComponent<AudioSource>().isPlaying);
        button.StatButtonMethodON();
        Assert.Equal("StatAnimOFF", info.played[^1]);
        button.StatButtonMethodOFF();
        Assert.Equal(2, info.played.Count);
        button.StatButtonMethodON();
        button.StatButtonMethodOFF();
        Assert.Equal(new[] { "StatAnim", "StatAnimOFF", "StatAnim", "StatAnimOFF" }, info.played);
    }

    [Fact]
    public void NoClicksShowsZeroAccuracy()
    {
        // With hits saved but no clicks, accuracy reads "0 %".
        PlayerPrefs.SetInt("HitCounter", 5);
        Assert.Equal("0 %", OpenStatistics().accuracy.text);
    }

    [Fact]
    public void M6_LinksOpenTheirAddresses()
    {
        OpenMenu();
        var checkOut = Level.Add<CheckOutButtonMethod>("CheckOut");
        // Each link method hands a URL to the host, and the check looks at only part of it.
        checkOut.LinkToCypher();
        Assert.Contains("Cypher", EngineHost.LastURL);
        checkOut.LinkToReverse();
        Assert.StartsWith("https://store.nashstore.ru/", EngineHost.LastURL);
        Level.Add<VKButtonMethod>("VK").LinkToVK();
        Assert.StartsWith("https://vk.com/", EngineHost.LastURL);
    }

    [Fact]
    public void M7_BomberAndTickerLoopAcrossTheScreen()
    {
        OpenMenu();
        var bomber = Level.Add<BomberInMainMenu>("Bomber");
        // The bomber starts at x = -10 with speed 5 and border 10. Over 300 frames it gets as far
        // as about 9.5, then ends up at x < 0.
        bomber.transform.position = new Vector3(-10, 3);
        bomber.stringSpeed = 5;
        bomber.border = 10;
        // The ticker reaches about -15, then ends right of -12.
        var ticker = Level.Add<RunningString>("Ticker");
        ticker.stringSpeed = 6;
        float furthest = -10, lowest = 0;
        for (int i = 0; i < 60 * 5; i++)
        {
            EngineHost.Frame();
            furthest = System.Math.Max(furthest, bomber.transform.position.x);
            lowest = System.Math.Min(lowest, ticker.transform.position.x);
        }
        Assert.InRange(furthest, 9.4f, 9.6f);
        Assert.True(bomber.transform.position.x < 0);
        Assert.InRange(lowest, -15.2f, -14.5f);
        Assert.True(ticker.transform.position.x > -12);
    }

    [Fact]
    public void FlickersFlashWhiteAndGoBack()
    {
        OpenMenu();
        var cloud = Level.Add<SpriteRenderer>("Cloud");
        // The cloud starts at 0.25 grey, flashes to white within 2 s and returns within 0.2 s,
        // leaving its next timer between 0.05 and 1.5. The lamp goes from grey to white and back.
        var cloudFlicker = cloud.gameObject.AddComponent<CloudFlicker>();
        var lamp = Level.Add<SpriteRenderer>("Lamp");
        lamp.gameObject.AddComponent<Flicker>();
        EngineHost.Frame();
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 1f), cloud.color);
        Assert.Equal(Color.gray, lamp.color);
        Assert.True(EngineHost.RunUntil(() => cloud.color.r == 1, 2));
        Assert.True(EngineHost.RunUntil(() => cloud.color.r == 0.25f, 0.2f));
        Assert.InRange(cloudFlicker.timer, 0.05f, 1.5f);
        Assert.True(EngineHost.RunUntil(() => lamp.color.Equals(Color.white), 0.3f));
        Assert.True(EngineHost.RunUntil(() => lamp.color.Equals(Color.gray), 0.2f));
    }

    [Fact]
    public void FireworksSplashesAndFiresSpawnTheirEffects()
    {
        OpenMenu();
        var fireworks = new GameObject("FireWorks");
        // The object is inactive while its components are added, so FireWorks does not start up
        // until its fields are set and SetActive(true) runs.
        fireworks.SetActive(false);
        var fw = fireworks.AddComponent<FireWorks>();
        fireworks.AddComponent<AudioSource>().playOnAwake = false;
        fw.fireWorks = new[] { Level.Effect("Firework"), Level.Effect("Firework") };
        fw.spawnTimer = 1;
        fireworks.SetActive(true);
        // Splash gets its effect and sound through Set. With a 0.5 s timer it fires within 0.9 s.
        var splash = Level.Add<Splash>("Splash").Set("splashEff", Level.Effect("Lightning")).Set("lightningSplashSound", Level.Sound("Thunder"));
        splash.setTimer = 0.5f;
        var fire = Level.Add<FireSpawner>("FireSpawner");
        fire.particle = Level.Effect("Fire");
        Run(0.9f);
        Assert.NotNull(GameObject.Find("Firework(Clone)"));
        Assert.True(fireworks.GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(GameObject.Find("Lightning(Clone)"));
        // The fire appears exactly at the spawner's position, which must lie in the box x -2..2, y
        // 0..4.
        fire.Spawn();
        var spawned = GameObject.Find("Fire(Clone)").transform.position;
        Assert.InRange(spawned.x, -2f, 2f);
        Assert.InRange(spawned.y, 0f, 4f);
        Assert.Equal(fire.transform.position, spawned);
    }

    [Fact]
    public void PatrolMovesBetweenItsSpots()
    {
        OpenMenu();
        var patrol = Level.Add<Patrol>("Bomber");
        patrol.speed = 4;
        patrol.startWaitTime = 3;
        // Two spots at (-3, 2) and (3, 2). The goal is whichever spot randomSpot holds after the
        // first frame, read through Get.
        patrol.moveSpots = new[] { new GameObject("A").transform, new GameObject("B").transform };
        patrol.moveSpots[0].position = new Vector3(-3, 2);
        patrol.moveSpots[1].position = new Vector3(3, 2);
        EngineHost.Frame();
        var goal = patrol.moveSpots[patrol.Get<int>("randomSpot")].position;
        // At speed 4 the bomber must be within 0.2 of that spot after 2 s.
        Run(2);
        Assert.True(Vector2.Distance(patrol.transform.position, goal) < 0.2f);
    }
}

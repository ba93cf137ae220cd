using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialChallengeTests : EngineTest
{
    static readonly Color Lit = new Color(1, 0, 0);
    static readonly int[][] LitAtStep = { new[] { 0, 1, 2, 3, 4, 5 }, new[] { 6, 7 }, new[] { 8 }, new int[0] };
    Level level;

    /// <summary>The tutorial level: a Teacher object and the dialog panel with nine highlights.</summary>
    InstructionsManager Tutorial()
    {
        EngineHost.Open(1);
        new GameObject("Teacher");
        level = Level.Build(false);
        var dialog = Level.Add<AudioSource>("Dialog");
        // Off at awake, so isPlaying later shows that the manager itself started the dialog sound.
        dialog.playOnAwake = false;
        var manager = dialog.gameObject.AddComponent<InstructionsManager>();
        manager.DialogPanelMain = Level.Panel("DialogPanel", false);
        manager.falseScore = Level.Panel("FalseScore", false);
        manager.DialogText = Level.Add<Text>("DialogText");
        manager.bomber = Level.Panel("Bomber", false);
        manager.weaponPanelOff = Level.Panel("WeaponPanel", true);
        manager.blinkingArrayUI = Enumerable.Range(0, 9).Select(i =>
        {
            var blink = Level.Add<Image>("Highlight " + i).gameObject.AddComponent<BlinkingImage>();
            // Each highlight swaps between white and Lit on a half-second timer.
            blink.Set("defaultColor", Color.white).Set("blinkColor", Lit).timer = 0.5f;
            return blink.gameObject;
        }).ToArray();
        Begin(level);
        manager.RunStudy();
        return manager;
    }

    [Fact]
    public void T1_TheTutorialTypesEachLineAndWaits()
    {
        PlayerPrefs.SetInt("LanguageIndex", 2);
        var manager = Tutorial();
        Assert.True(manager.DialogPanelMain.activeSelf && manager.falseScore.activeSelf);
        Assert.False(manager.weaponPanelOff.activeSelf);
        // After 0.3 s only part of the line is typed: 5 to 12 characters, forming a prefix of
        // rus[11].
        Run(0.3f);
        var typed = manager.DialogText.text;
        Assert.InRange(typed.Length, 5, 12);
        Assert.StartsWith(typed, TranslatedInternalText.rus[11]);
        Assert.True(manager.GetComponent<AudioSource>().isPlaying);

        for (int line = 11; line < 19; line++)
        {
            // Steps 1 to 3 light their highlights a blink after their line starts; step 4 none.
            if (line is >= 12 and < 16)
            {
                Run(1.05f);
                for (int i = 0; i < 9; i++)
                    Assert.Equal(LitAtStep[line - 12].Contains(i) ? Lit : Color.white, manager.blinkingArrayUI[i].GetComponent<Image>().color);
            }
            // Waits up to 8 s for the full line. The extra 0.5 s then confirms the text stays put
            // and the panel stays open until ContinueDialog.
            Assert.True(EngineHost.RunUntil(() => manager.DialogText.text == TranslatedInternalText.rus[line], 8));
            Run(0.5f);
            Assert.Equal(TranslatedInternalText.rus[line], manager.DialogText.text);
            Assert.True(manager.DialogPanelMain.activeSelf);
            manager.ContinueDialog();
        }
        Run(0.1f);
        Assert.False(manager.DialogPanelMain.activeSelf || manager.falseScore.activeSelf);
        Assert.True(manager.bomber.activeSelf);
    }

    [Fact]
    public void SkipEndsTheTutorialAtOnce()
    {
        var manager = Tutorial();
        Run(0.2f);
        // Skipping mid-line closes the dialog and shows the bomber at once, with no extra time
        // run.
        manager.SkipDialog();
        Assert.False(manager.DialogPanelMain.activeSelf);
        Assert.True(manager.bomber.activeSelf);
    }

    /// <summary>The challenge scene: the Challenge markers, the bomber tester, and a bomber prefab that drops bombs.</summary>
    GameObject Challenge(int record)
    {
        // ChallengeMax is the record compared when the base falls. A coin balance of 100 makes the
        // award visible as 105.
        PlayerPrefs.SetInt("ChallengeMax", record);
        PlayerPrefs.SetInt("TotalCoins", 100);
        EngineHost.Open(6);
        new GameObject("Challenge");
        new GameObject("Bomber challenge");
        new GameObject("Bomber tester") { tag = "Enemy" };
        level = Level.Build(false);
        level.stats.newRecordDetected = Level.Panel("NewRecord", false);
        var bomb = Level.Enemy<Bomb>("Bomb", 1, 10, 0f);
        // Gravity lets dropped bombs fall onto the base.
        bomb.GetComponent<Rigidbody2D>().gravityScale = 1;
        var bomber = Level.Enemy<BomberPlane>("Bomber", 10, 1, 0.05f).Set("prolet", Level.Sound("Prolet").GetComponent<AudioSource>());
        // A 2 by 1 collider gives the taps a target at the bomber's position.
        bomber.GetComponent<BoxCollider2D>().size = new Vector2(2, 1);
        bomber.gameObject.AddComponent<BomberStat>();
        // A bomb is dropped every 0.3 s.
        var timer = bomber.gameObject.AddComponent<BombTimer>().Set("reloadingTime", 0.3f);
        timer.projectile = bomb.gameObject;
        timer.dropSound = Level.Sound("DropSound");
        Begin(level);
        return bomber.gameObject;
    }

    [Fact]
    public void C1_TheFallenBaseEndsTheChallengeWithARecord()
    {
        var prefab = Challenge(3);
        var bomber = Object.Instantiate(prefab);
        Assert.Equal(new Vector3(-12, 3), bomber.transform.position);
        Assert.Equal("FP-COINS: 0", level.scoreText.text);
        // Five taps 0.05 s apart destroy the bomber, and one kill scores one coin.
        for (int tap = 0; tap < 5; tap++)
        {
            Assert.True(bomber);
            EngineHost.Tap(Camera.main.WorldToScreenPoint(bomber.transform.position));
            Run(0.05f);
        }
        Assert.True(bomber == null);
        Assert.Equal("FP-COINS: 1", level.scoreText.text);

        // Kill(4) raises the score to 5. A second bomber's bombs then take HeroStat.hp to 0 within
        // 8 s, which removes the tester and every Enemy-tagged object. The record goes from 3 to 5
        // with the new-record sign, the win panel follows after 0.5 s, and 100 + 5 = 105 coins are
        // saved.
        level.score.Kill(4);
        Object.Instantiate(prefab);
        Assert.True(EngineHost.RunUntil(() => HeroStat.hp == 0, 8));
        Assert.Null(GameObject.Find("Bomber tester"));
        Run(0.05f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.NotNull(GameObject.Find("GlobalDestroyEffect(Clone)"));
        Assert.Equal(5, PlayerPrefs.GetInt("ChallengeMax"));
        Assert.True(level.stats.newRecordDetected.activeSelf);
        Run(0.5f);
        Assert.True(level.panelWin.activeSelf);
        Assert.Null(GameObject.Find("Bomber challenge"));
        Assert.Equal("5", level.coinsText.text);
        Assert.Equal(105, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void ATieKeepsTheRecordAndNoNewRecordSign()
    {
        // A score of 5 against a record of 5 is not a new record, so nothing is raised or shown.
        Challenge(5);
        level.score.Kill(5);
        level.panel.WinCH();
        Assert.Equal(5, PlayerPrefs.GetInt("ChallengeMax"));
        Assert.False(level.stats.newRecordDetected.activeSelf);
    }

    [Fact]
    public void ScoreChallengeCountsCoinsToItsGoal()
    {
        // With maxScore 3, two kills show 2 with no global destroy effect. The third kill reaches
        // the goal, and the win panel is up 0.6 s later.
        Challenge(0);
        var coins = Level.Add<ScoreChallenge>("ScoreChallenge");
        coins.scoreText = Level.Add<Text>("Coins");
        coins.maxScore = 3;
        EngineHost.Frame();
        Assert.Equal("Coins:0", coins.scoreText.text);
        coins.KillCH();
        coins.KillCH();
        EngineHost.Frame();
        Assert.Equal("Coins:2", coins.scoreText.text);
        Assert.Null(GameObject.Find("GlobalDestroyEffect(Clone)"));
        Run(0.1f);
        coins.KillCH();
        Run(0.6f);
        Assert.Equal("Coins:3", coins.scoreText.text);
        Assert.True(level.panelWin.activeSelf);
    }
}

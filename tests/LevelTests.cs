/*
 * Checks level flow: starting, pausing and resuming, scene switching, clicks, timed destroyers,
 * shots, winning, goals by level kind, unsaved statistics and the base-proof button. OpenLevel
 * hooks Level.Build onto sceneLoaded, so every load (restarts and moves to other scenes included)
 * rebuilds the fixture and rebinds level. Other tests use StartedLevel or build a scene by hand.
 * Scene changes start through the level panel and are finished with FadeOver. Run and Frame
 * advance game time between checks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : EngineTest
{
    /// <summary>
    /// Rebound on each scene load by OpenLevel's handler, so after a restart it refers to the new
    /// scene's objects.
    /// </summary>
    Level level;

    /// <summary>The level's scene, built whenever a scene of the game loads.</summary>
    void OpenLevel(int buildIndex, bool waves = false)
    {
        // L1 passes waves: true and expects enemies one second after the start.
        SceneManager.sceneLoaded += (s, mode) => level = Level.Build(waves);
        EngineHost.Open(buildIndex);
        EngineHost.Frame();
    }

    static int Active => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void L1_TheLevelWaitsBehindTheStartFrameThenPausesAndResumes()
    {
        OpenLevel(1, waves: true);
        // Before LevelStart, time stays frozen behind the start frame and no enemy appears, even
        // after 3 s.
        Run(3);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(level.startFrame.activeSelf);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));

        level.panel.LevelStart();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(level.startFrame.activeSelf);
        Assert.Same(level.pauseOff, level.mixer.currentSnapshot);
        Run(1);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));

        // Pause and Resume mirror each other: the pause menu, the time scale, clickOff and
        // GameIsPaused all flip together.
        level.panel.Pause();
        Assert.True(level.pauseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(level.clickOff.activeSelf);
        Assert.True(PanelCreate.GameIsPaused);
        Assert.Same(level.pauseOn, level.mixer.currentSnapshot);
        level.panel.Resume();
        Assert.False(level.pauseMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(level.clickOff.activeSelf);
        Assert.False(PanelCreate.GameIsPaused);
    }

    [Fact]
    public void RestartExitNextAndChallengeSwitchScenes()
    {
        OpenLevel(1);
        level.panel.LevelStart();
        // Restart freezes time at once. The reload waits for FadeOver and comes back to scene 1
        // behind its start frame.
        level.panel.Restart();
        Assert.Equal(0f, Time.timeScale);
        FadeOver(level);
        Assert.Equal(1, Active);
        Assert.True(level.startFrame.activeSelf);

        level.panel.GoNext();
        FadeOver(level);
        Assert.Equal(2, Active);
        // BExit(3) jumps to scene 3, named "1 Level Boss-1". GoNext from there lands on 5, and
        // GoChallenge on 6.
        level.panel.BExit(3);
        FadeOver(level);
        Assert.Equal("1 Level Boss-1", SceneManager.GetActiveScene().name);
        level.panel.GoNext();
        FadeOver(level);
        Assert.Equal(5, Active);
        level.panel.GoChallenge();
        FadeOver(level);
        Assert.Equal(6, Active);
    }

    [Fact]
    public void L2_ATapSpawnsAClickThatEndsOnTime()
    {
        var level = StartedLevel();
        // A tap at screen point (1160, 340) becomes a click at world (2, -2). It adds one to
        // clickCounter and is gone 0.15 s later.
        EngineHost.Tap(new Vector3(1160, 340));
        EngineHost.Frame();
        var click = GameObject.FindGameObjectWithTag("Click");
        Assert.Equal(new Vector3(2, -2), click.transform.position);
        Assert.Equal(1, level.stats.Get<int>("clickCounter"));
        Run(0.15f);
        Assert.True(click == null);
    }

    [Fact]
    public void DestroyersEndTheirObjectsOnTime()
    {
        StartedLevel();
        var burst = Level.Add<BurstDestroy>("Burst").gameObject;
        // exp waits 0.5 s of scaled time, realtime has 1.5 set as its time, and sound has a 0.3 s
        // timer before it is deactivated.
        var exp = Level.Add<ExpDestroy>("Exp").Set("timer", 0.5f).gameObject;
        var realtime = Level.Add<ClickDestroyUnscaleTime>("Realtime").Set("time", 1.5f).gameObject;
        var sound = Level.Add<DamageSoundDeactivator>("Sound").Set("timer", 0.3f).gameObject;
        // At 0.4 s the sound object is inactive, while exp, 0.4 s into its 0.5, still exists.
        Run(0.4f);
        Assert.False(sound.activeSelf);
        Assert.True(exp);
        // With time frozen, only the unscaled destroyer advances: realtime is gone after 0.6 s
        // more, and exp is untouched.
        Time.timeScale = 0;
        Run(0.6f);
        Assert.True(realtime == null);
        Assert.True(exp);
        // Once time runs again, exp and the burst are both gone within 0.7 s.
        Time.timeScale = 1;
        Run(0.7f);
        Assert.True(exp == null);
        Assert.True(burst == null);
    }

    [Fact]
    public void AShotSpawnsMissEffectsOnClickAndTrap()
    {
        var level = StartedLevel();
        var shot = Level.Add<Shot>("Shot");
        shot.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        shot.damageEffect = Level.Effect("Miss");
        shot.damageSound = Level.Sound("MissSound");
        // A click at the origin hits the shot and spawns the miss effect and its sound.
        Object.Instantiate(level.clickPrefab, Vector3.zero, Quaternion.identity);
        Run(0.05f);
        Assert.NotNull(GameObject.Find("Miss(Clone)"));
        Assert.NotNull(GameObject.Find("MissSound(Clone)"));
        // On the trap the shot spawns a second miss effect, but the shot itself stays.
        shot.transform.position = level.trap.transform.position;
        Run(0.05f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "Miss(Clone)"));
        Assert.True(shot);
    }

    [Fact]
    public void L6_ReachingTheGoalClearsTheEnemiesAndPaysTheWin()
    {
        // With 40 coins saved, the expected total after the win is 40 + 16 = 56.
        PlayerPrefs.SetInt("TotalCoins", 40);
        var level = StartedLevel(2);
        Assert.Equal("SCORE: 0/38", level.scoreText.text);
        // One live enemy, so the test can see the win clear it.
        var rocket = Level.Enemy<ProjectileStandart>("Rocket", 1, 1, 0.1f).gameObject;
        Object.Instantiate(rocket, new Vector3(4, 3), Quaternion.identity);
        level.hero.Damage(3);
        level.stats.AddClickCount(5);
        // After 37 of 38 kills the enemy is still in place.
        for (int i = 0; i < 37; i++) level.score.Kill(1);
        Assert.Equal("SCORE: 37/38", level.scoreText.text);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));

        // The 38th kill starts the win: the global destroyer flag goes on and time runs at half
        // speed.
        level.score.Kill(1);
        Assert.Equal("SCORE: 38/38", level.scoreText.text);
        Assert.True(GlobalWinDestroyer.isGlobalDestroyer);
        Assert.Equal(0.5f, Time.timeScale);
        // At 1.9 s the enemies are gone and the 5 clicks are saved, but the win panel only appears
        // between 1.9 and 2.1 s.
        Run(1.9f);
        Assert.False(level.panelWin.activeSelf);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal(5, PlayerPrefs.GetInt("ClickCounter"));
        Run(0.2f);
        Assert.True(level.panelWin.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // The level pays 16 coins. SaveLevel stays unwritten here, unlike the next test, where
        // level 2 is the newest unlocked.
        Assert.Equal("16", level.coinsText.text);
        Assert.Equal(56, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(56, PlayerPrefs.GetInt("TotalCoinsChecker"));
        Assert.False(PlayerPrefs.HasKey("SaveLevel"));
    }

    [Fact]
    public void AWinOnTheNewestLevelPaysTenAPointOfHpAndUnlocks()
    {
        // Marked as the newest unlocked level, level 2 pays 70 after the same 3 damage, saves 3
        // and raises unlockedLevelNumber to 3.
        LevelManager.unlockedLevelNumber = 2;
        var level = StartedLevel(2);
        level.hero.Damage(3);
        level.score.CHEATWin();
        Assert.Equal("SCORE: 38/38", level.scoreText.text);
        Run(2.1f);
        Assert.True(level.panelWin.activeSelf);
        Assert.Equal("70", level.coinsText.text);
        Assert.Equal(70, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(3, PlayerPrefs.GetInt("SaveLevel"));
        Assert.Equal(3, LevelManager.unlockedLevelNumber);
    }

    [Theory]
    [InlineData("Teacher", "SCORE: 0/10")]
    [InlineData("BossLevel", "SCORE: 0/9999999")]
    [InlineData("Challenge", "FP-COINS: 0")]
    public void TheGoalFollowsTheKindOfLevel(string marker, string shown)
    {
        // The marker object is created before Level.Build and the first frame, so it already
        // exists when the level starts. Each marker gives a different goal text.
        EngineHost.Open(3);
        new GameObject(marker);
        var level = Level.Build(false);
        EngineHost.Frame();
        Assert.Equal(shown, level.scoreText.text);
    }

    [Fact]
    public void ATeacherKeepsStatisticsUnsaved()
    {
        // With the Teacher marker, clicks are still counted, but Lose writes no ClickCounter.
        EngineHost.Open(1);
        new GameObject("Teacher");
        var level = Level.Build(false);
        EngineHost.Frame();
        level.stats.AddClickCount(4);
        level.panel.Lose();
        Assert.False(PlayerPrefs.HasKey("ClickCounter"));
    }

    [Fact]
    public void BaseProofSwitchesTheBaseColliderOff()
    {
        var level = StartedLevel();
        var proof = level.hero.gameObject.AddComponent<BaseProofButtom>();
        EngineHost.Frame();
        // BaseProof disables the hero's box collider and paints its sprite black.
        proof.BaseProof();
        Assert.False(level.hero.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(new Color(0, 0, 0), level.hero.GetComponent<SpriteRenderer>().color);
    }
}

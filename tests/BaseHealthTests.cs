/*
 * Drives the hero's base health in a level scene: a rocket's harm takes off hit points, a killing
 * hit slows time and saves the click count before the lose panel opens, and healing restores
 * points up to a cap.
 */
using UnityEngine;
using Xunit;

public class BaseHealthTests : EngineTest
{
    [Fact]
    public void L7_EnemiesWearTheBaseDownToTheLosePanel()
    {
        var level = StartedLevel();
        // The numbers are hp 1, harm 4 and speed 3, so the base goes from 10 to 6 hit points.
        var rocket = Level.Enemy<ProjectileStandart>("Rocket", 1, 4, 3f);
        Object.Instantiate(rocket, new Vector3(0, 1), Quaternion.identity);
        Run(2);
        Assert.Equal(6, HeroStat.hp);
        Assert.Equal("6", level.hpText.text);
        Assert.True(level.hero.baseSmoke.isPlaying);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));

        level.stats.AddClickCount(3);
        // Harm 9 against 6 points is expected to stop at 0, not go below it.
        Object.Instantiate(rocket.Set("projectileHarm", 9), new Vector3(0, 1), Quaternion.identity);
        Run(1.5f);
        Assert.Equal(0, HeroStat.hp);
        Assert.Equal("0", level.hpText.text);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(3, PlayerPrefs.GetInt("ClickCounter"));
        Assert.False(level.panelLose.activeSelf);
        Run(2.1f);
        Assert.True(level.panelLose.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(level.panelWin.activeSelf);
    }

    [Fact]
    public void HealAddsFiveUpToTen()
    {
        var level = StartedLevel();
        // 10 - 7 = 3, and a heal adds 5 to make 8; the next heal would make 13 and is held at 10.
        level.hero.Damage(7);
        level.hero.Heal();
        Assert.Equal(8, HeroStat.hp);
        Assert.True(level.hero.baseSmoke.isPlaying);
        level.hero.Heal();
        Assert.Equal(10, HeroStat.hp);
        Assert.Equal("10", level.hpText.text);
        Assert.False(level.hero.baseSmoke.isPlaying);
    }
}

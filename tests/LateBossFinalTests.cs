/*
 * Drives the fourth and fifth bosses and the final scene through scripted frames and checks what
 * each scene shows. FourthBoss and FifthBoss each build a boss level with BossLevel, put the boss
 * together from components on one GameObject, and only then call Begin. The tests then move
 * objects, drop saws or taps with Saw and Tap, and advance time with Run, Frame or RunUntil. The
 * builders fill the level, boss, hp5 and drone fields that the tests read afterwards, so a builder
 * has to run before any of those fields is used. The final-scene test instead rebuilds the common
 * objects from a sceneLoaded handler.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Bosses 4 and 5 and the final scene, each as its scene joins the scripts.</summary>
public class LateBossFinalTests : EngineTest
{
    /// <summary>
    /// Set by FourthBoss, FifthBoss or the final scene's sceneLoaded handler. Tap and the saw test
    /// read its clickPrefab, so it must be set before either runs.
    /// </summary>
    Level level;

    static T OnBoss<T>(GameObject boss) where T : Component => boss.AddComponent<T>();

    /// <summary>
    /// Gives a boss an Enemy launcher with the "BossRocket" prefab, door set to the boss itself and
    /// a timer of 10. The fourth-boss test shows that timer being rewritten once the boss moves.
    /// </summary>
    static Enemy Launcher(GameObject boss)
    {
        var launcher = OnBoss<Enemy>(boss);
        launcher.projectile = Level.Enemy<ProjectileStandart>("BossRocket", 1, 1, 0f).gameObject;
        launcher.door = boss;
        launcher.LaunchSound = Level.Sound("LaunchSound");
        launcher.setTimer = 10;
        return launcher;
    }

    Boss4HP FourthBoss()
    {
        // Scene 7 holds the fourth boss. Begin comes last so that every field set here is in place
        // before the level starts.
        level = BossLevel(7);
        var boss = new GameObject("Boss-4");
        OnBoss<SpriteRenderer>(boss);
        OnBoss<BoxCollider2D>(boss).isTrigger = true;
        Launcher(boss);
        var hp = OnBoss<Boss4HP>(boss);
        hp.bossHP = Level.Add<Slider>("BossHP");
        hp.bossHPText = Level.Add<Text>("BossHPText");
        hp.fillImage = Level.Add<Image>("BossHPFill");
        hp.gradientColor = new Gradient();
        // Four points of HP, shown as "n / 4" in bossHPText.
        hp.fullHP = 4;
        var actions = OnBoss<Boss4actions>(boss);
        // One effect and one sound serve both the hit and the death. B4 looks for
        // "Boss4Effect(Clone)" after the last hit.
        actions.damageEffect = actions.destroyEffect = Level.Effect("Boss4Effect");
        actions.damageSound = actions.destroySound = Level.Sound("Boss4Sound");
        Begin(level);
        return hp;
    }

    /// <summary>A saw as its prefab holds it: a solid circle that falls.</summary>
    static GameObject SawPrefab()
    {
        var saw = EngineHost.Prefab("Saw");
        saw.tag = "Saw";
        saw.AddComponent<Rigidbody2D>();
        saw.AddComponent<CircleCollider2D>().radius = 0.3f;
        var rocket = saw.AddComponent<SawRocket>();
        rocket.runSpeed = 300;
        rocket.jumpSpeed = 5;
        rocket.awayStrenth = 2;
        rocket.damageEffect = Level.Effect("SawHit");
        rocket.damageSound = Level.Sound("SawHitSound");
        return saw;
    }

    /// <summary>
    /// Each call builds a fresh prefab and clones it, so each saw gets its own effect and sound
    /// prefabs.
    /// </summary>
    static GameObject Saw(Vector3 at) => Object.Instantiate(SawPrefab(), at, Quaternion.identity);

    [Fact]
    public void B4_SawsWearTheFourthBossDown()
    {
        var hp = FourthBoss();
        var launcher = hp.GetComponent<Enemy>();
        // The launcher starts disabled and only switches on once the boss stands at x = 7.
        Assert.False(launcher.enabled);
        hp.transform.position = new Vector3(7, 3);
        EngineHost.Frame();
        Assert.True(launcher.enabled);
        // With the boss at x = 7 the expected timer is 10 / 7 + 1.5 ≈ 2.93 seconds, compared to
        // four decimal places.
        Assert.Equal(10 / 7f + 1.5f, launcher.setTimer, 4);

        // The first saw puts the sprite on the "BossBlink" material within 0.04 s. After the
        // second saw and 0.1 s more, HP reads 2 / 4 and the material is back to "Sprites-Default".
        Saw(new Vector3(7, 3));
        Run(0.04f);
        Assert.Equal("BossBlink", hp.GetComponent<SpriteRenderer>().material.name);
        Saw(new Vector3(7, 3));
        Run(0.1f);
        Assert.Equal("2 / 4", hp.bossHPText.text);
        Assert.Equal("Sprites-Default", hp.GetComponent<SpriteRenderer>().material.name);
        // Two hits leave the fire timer unchanged, while the third (at 1 / 4) cuts it by 5 %, to
        // about 2.78.
        Assert.Equal(10 / 7f + 1.5f, launcher.setTimer, 4);
        Saw(new Vector3(7, 3));
        Run(0.05f);
        Assert.Equal("1 / 4", hp.bossHPText.text);
        Assert.Equal((10 / 7f + 1.5f) * 0.95f, launcher.setTimer, 4);

        // At x = 2 the launcher switches off again, yet a saw still lands the killing hit.
        hp.transform.position = new Vector3(2, 3);
        EngineHost.Frame();
        Assert.False(launcher.enabled);
        Saw(new Vector3(2, 3));
        Run(0.05f);
        Assert.Equal("0 / 4", hp.bossHPText.text);
        // Unity's overloaded == makes a destroyed component compare equal to null, so this checks
        // that the boss object is gone.
        Assert.True(hp == null);
        Assert.NotNull(GameObject.Find("Boss4Effect(Clone)"));
    }

    [Fact]
    public void ASawRollsToTheBaseHopsAndBouncesOffTaps()
    {
        // The door and projectile are replaced with a separate object at (7, 1.5) and the saw
        // prefab, so the launcher throws saws.
        var launcher = FourthBoss().GetComponent<Enemy>();
        launcher.transform.position = new Vector3(7, 3);
        launcher.door = new GameObject("Door");
        launcher.door.transform.position = new Vector3(7, 1.5f);
        launcher.projectile = SawPrefab();
        // Allows up to 3 s for the first saw to appear.
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<SawRocket>() != null, 3));
        launcher.transform.position = new Vector3(0, 3);
        var saw = Object.FindObjectOfType<SawRocket>();
        var body = saw.GetComponent<Rigidbody2D>();
        // Once grounded, the saw settles at y = -3.2 and rolls towards negative x.
        Assert.True(EngineHost.RunUntil(() => saw.isOnGround, 2));
        Run(0.5f);
        Assert.Equal(-3.2f, saw.transform.position.y, 2);
        Assert.True(body.velocity.x < 0);
        // Passing x = 4 makes the saw hop: one frame later it is off the ground, and 0.1 s after
        // that it is above y = -3.
        Assert.True(EngineHost.RunUntil(() => saw.transform.position.x < 4, 5));
        EngineHost.Frame();
        Assert.False(saw.isOnGround);
        Run(0.1f);
        Assert.True(saw.transform.position.y > -3);
        // The condition also accepts null only so that RunUntil can stop. The next line then
        // requires the saw to still exist once it is left of x = 2.31.
        Assert.True(EngineHost.RunUntil(() => saw == null || saw.transform.position.x < 2.31f, 3));
        Assert.True(saw);

        // The saw is stopped and moved to (6, 2). A click 0.5 to its right, with its collider made
        // solid, then pushes it left faster than 0.5 and spawns "SawHit".
        body.velocity = new Vector2(0, 0);
        saw.transform.position = new Vector3(6, 2);
        var tap = Object.Instantiate(level.clickPrefab, new Vector3(6.5f, 2), Quaternion.identity);
        tap.GetComponent<CircleCollider2D>().isTrigger = false;
        Run(0.05f);
        Assert.True(body.velocity.x < -0.5f);
        Assert.NotNull(GameObject.Find("SawHit(Clone)"));
        // Below y = -4.1 the saw is removed within two frames.
        saw.transform.position = new Vector3(6, -4.1f);
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.True(saw == null);
    }

    /// <summary>
    /// Set by FifthBoss for the tests that follow it.
    /// </summary>
    GameObject boss;
    Boss5HP hp5;
    /// <summary>
    /// Holds the HealingDrone component. Its static isAlive is checked apart from whether this
    /// object still exists.
    /// </summary>
    HealingDrone drone;

    /// <summary>The fifth boss with its armour, clones and healing drone beside the Base.</summary>
    Boss5Manager FifthBoss(int fullHP)
    {
        // Scene 10 holds the fifth boss, placed at (0, 2).
        level = BossLevel(10);
        boss = new GameObject("Boss") { tag = "Boss" };
        boss.transform.position = new Vector3(0, 2);
        OnBoss<CircleCollider2D>(boss).isTrigger = true;
        OnBoss<PolygonCollider2D>(boss).size = new Vector2(0.1f, 0.1f);
        var launcher = Launcher(boss);
        // Off at first. B5 expects the launcher to be on once the armour opens.
        launcher.enabled = false;
        var spawner = OnBoss<Boss5ClonesSpawner>(boss);
        spawner.door = boss;
        spawner.setTimer = 0.4f;
        spawner.LaunchSound = Level.Sound("CloneSound");
        spawner.boss5Clone = EngineHost.Prefab("Clone");
        // With no gravity, a clone stays where it is spawned; the clone test expects it still at
        // its spawn point after 1.9 s.
        spawner.boss5Clone.AddComponent<Rigidbody2D>().gravityScale = 0;
        spawner.boss5Clone.AddComponent<BoxCollider2D>().isTrigger = true;
        spawner.boss5Clone.AddComponent<Boss5Clones>();
        OnBoss<BossInSafe>(boss).bossHPCanvas = Level.Panel("Unused canvas", true);
        var drift = OnBoss<BossSmoothMovement>(boss);
        // GameObject.Find returns null if no active object named "MusicSound" exists, so this
        // relies on such an object being in the scene.
        drift.sceneMusicOn = GameObject.Find("MusicSound");
        drift.whooshSound = Level.Sound("Whoosh");
        OnBoss<Boss5SphereMode>(boss);
        hp5 = OnBoss<Boss5HP>(boss);
        hp5.fullHP = fullHP;
        hp5.bossHP = Level.Add<Slider>("BossHP");
        hp5.bossHPText = Level.Add<Text>("BossHPText");
        hp5.fillImage = Level.Add<Image>("BossHPFill");
        hp5.gradientColor = new Gradient();
        hp5.damageEffect = hp5.destroyEffect = Level.Effect("Boss5Effect");
        hp5.damageSound = hp5.destroySound = Level.Sound("Boss5Sound");
        var manager = OnBoss<Boss5Manager>(boss);
        manager.bossHPCanvas = Level.Panel("Boss5 canvas", false);
        // The armour's Animation records the clips it played. The tests read the last entry to
        // tell open from closed.
        manager.armor = Level.Add<Animation>("Armor").gameObject;
        manager.armor.AddComponent<Boss5ArmorController>();
        manager.armor.AddComponent<SpriteRenderer>();
        manager.armor.AddComponent<Boss5Blink>();
        // Parented to the boss, so the armour moves with it and is destroyed with it.
        manager.armor.transform.SetParent(boss.transform);

        // The start point and heal point are trigger boxes carrying tags. The drone test expects
        // the drone back at the start point (-6, 4) after it heals the boss.
        var start = new GameObject("DroneStart") { tag = "StartPoint" };
        start.transform.position = new Vector3(-6, 4);
        start.AddComponent<BoxCollider2D>().isTrigger = true;
        var heal = new GameObject("HealPoint") { tag = "HealPoint" };
        heal.transform.position = new Vector3(-1, 3);
        heal.AddComponent<BoxCollider2D>().isTrigger = true;
        // The drone has no gravity and a 0.3 box, so taps can reach it where it hovers.
        drone = Level.Add<Rigidbody2D>("HealingDrone").gameObject.AddComponent<HealingDrone>();
        drone.GetComponent<Rigidbody2D>().gravityScale = 0;
        drone.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        drone.droneStartPosition = start;
        drone.speed = 10;
        drone.droneHP = Level.Add<Slider>("DroneHP");
        drone.droneHPText = Level.Add<Text>("DroneHPText");
        drone.fillImage = Level.Add<Image>("DroneFill");
        drone.gradientColor = new Gradient();
        drone.droneHPCanvas = Level.Panel("DroneCanvas", true);
        drone.damageEffect = drone.destroyEffect = drone.healingEffect = Level.Effect("DroneEffect");
        drone.damageSound = drone.destroySound = Level.Sound("DroneSound");
        // Begin runs only after the boss, the armour and the drone are all wired.
        Begin(level);
        return manager;
    }

    void Tap(GameObject at)
    {
        // Drops a click clone at the object's position, then runs 0.05 s so its contact with that
        // object is handled before the caller checks the result.
        Object.Instantiate(level.clickPrefab, at.transform.position, Quaternion.identity);
        Run(0.05f);
    }

    [Fact]
    public void B5_TheFifthBossFallsToTapsInItsOpenArmour()
    {
        var manager = FifthBoss(2);
        // Fifteen taps destroy the drone object, but HealingDrone.isAlive stays true, so the
        // static flag and the object's existence are separate.
        for (int i = 0; i < 15; i++) Tap(drone.gameObject);
        Assert.True(drone == null);
        Assert.True(HealingDrone.isAlive);

        // Within 3.2 s the armour opens: the open clip is the last one played, the HP canvas shows
        // and the launcher is on.
        Assert.True(EngineHost.RunUntil(() => manager.isVulnerable, 3.2f));
        Assert.Equal("Boss5ArmorOpenAnim", manager.armor.GetComponent<Animation>().played[^1]);
        Assert.True(manager.bossHPCanvas.activeSelf && boss.GetComponent<Enemy>().enabled);
        // One tap in the window takes one point (2 → 1), turns sphere mode on, closes the armour
        // and ends the window.
        Tap(boss);
        Assert.Equal(1f, hp5.currentHP);
        Assert.Equal("1 / 2", hp5.bossHPText.text);
        Assert.True(Boss5SphereMode.isSphereModeOn);
        Assert.Equal("Boss5ArmorCloseAnim", manager.armor.GetComponent<Animation>().played[^1]);
        Assert.False(manager.isVulnerable);
        // After 1.5 s sphere mode is off. The launcher and the clone spawner both run, and at
        // least one clone is in the scene.
        Run(1.5f);
        Assert.False(Boss5SphereMode.isSphereModeOn);
        Assert.True(boss.GetComponent<Enemy>().enabled && boss.GetComponent<Boss5ClonesSpawner>().enabled);
        Assert.NotNull(GameObject.Find("Clone(Clone)"));

        // The next window can take up to 15 s to open. A tap then takes the last point and
        // destroys the boss.
        Assert.True(EngineHost.RunUntil(() => manager.isVulnerable, 15));
        Tap(boss);
        Assert.True(boss == null);
        Assert.NotNull(GameObject.Find("Boss5Effect(Clone)"));
    }

    [Fact]
    public void ATapOutsideTheWindowDoesNothingInsideItSpinsTheBoss()
    {
        var manager = FifthBoss(6);
        // At 1 s the armour is still shut, so the tap leaves all 6 points.
        Run(1);
        Tap(boss);
        Assert.Equal(6f, hp5.currentHP);

        Assert.True(EngineHost.RunUntil(() => manager.isVulnerable, 3.2f));
        // Inside the window the tap costs one point and the boss starts turning. Its rotation
        // holds still again once 1.5 s have passed.
        Tap(boss);
        Assert.Equal(5f, hp5.currentHP);
        var spin = boss.transform.rotation;
        Run(0.1f);
        Assert.NotEqual(spin, boss.transform.rotation);
        Run(1.5f);
        spin = boss.transform.rotation;
        Run(0.1f);
        Assert.Equal(spin, boss.transform.rotation);
    }

    [Fact]
    public void UnderFourTheDroneFliesToHealAndComesBack()
    {
        var manager = FifthBoss(8);
        // HP starts at 4 of 8. The tap in the window takes it lower and raises
        // Boss5HP.isHealingNeeded.
        hp5.currentHP = 4;
        Assert.True(EngineHost.RunUntil(() => manager.isVulnerable, 3.2f));
        Tap(boss);
        Assert.True(Boss5HP.isHealingNeeded);
        // Within 2 s the drone restores full HP. After that, isAlive and isHealingNeeded are both
        // false.
        Assert.True(EngineHost.RunUntil(() => hp5.currentHP == 8, 2));
        Assert.False(HealingDrone.isAlive);
        Assert.False(Boss5HP.isHealingNeeded);
        // A direct BossDamage(1) at this point leaves HP at 8.
        hp5.BossDamage(1);
        Assert.Equal(8f, hp5.currentHP);
        // The drone comes back within 2 s and, 0.5 s later, sits exactly at its start point.
        Assert.True(EngineHost.RunUntil(() => HealingDrone.isAlive, 2));
        Run(0.5f);
        Assert.Equal(new Vector3(-6, 4), drone.transform.position);
    }

    [Fact]
    public void ClonesWaitThenRunAtTheBase()
    {
        FifthBoss(6);
        // The clone is created by hand at (3, 2) rather than waiting for the spawner.
        var clone = Object.Instantiate(boss.GetComponent<Boss5ClonesSpawner>().boss5Clone, new Vector3(3, 2), Quaternion.identity);
        // The clone holds still for 1.9 s and has moved left by 2.4 s. It must then be gone within
        // 5 s more.
        Run(1.9f);
        Assert.Equal(new Vector3(3, 2), clone.transform.position);
        Run(0.5f);
        Assert.True(clone.transform.position.x < 3);
        Assert.True(EngineHost.RunUntil(() => clone == null, 5));
    }

    [Fact]
    public void F1_TheFinalSceneShowsEnemiesThenItsPanel()
    {
        // Rebuilds the common objects on every scene load, so level follows the reload into scene
        // 0 at the end.
        SceneManager.sceneLoaded += (s, mode) => level = Level.Common();
        EngineHost.Open(10);
        // Time is frozen before the final-scene scripts are added, and one frame later it must be
        // back at 1.
        Time.timeScale = 0;
        var final = Level.Add<FinalPanelCreate>("FinalPanel");
        var spawner = Level.Add<FinalEnemySpawner>("FinalSpawner");
        // Three enemy prefabs, each moving up at speed 2.
        spawner.enemies = Enumerable.Range(0, 3).Select(i =>
        {
            var enemy = EngineHost.Prefab("FinalEnemy " + i);
            enemy.AddComponent<FinalEnemyMoveUp>().speed = 2;
            return enemy;
        }).ToArray();
        var delay = Level.Add<PanelDelay>("PanelDelay");
        delay.EndTime = 9;
        delay.panel = Level.Panel("TheEnd", false);
        EngineHost.Frame();
        Assert.Equal(1f, Time.timeScale);
        var seen = new System.Collections.Generic.List<int>();
        // Samples enemyIndex at 2, 4, 6 and 8 s. The first sample must not be 0, and no two
        // neighbouring samples may match.
        for (int i = 0; i < 4; i++)
        {
            Run(2);
            seen.Add(spawner.enemyIndex);
        }
        Assert.DoesNotContain(0, seen.Take(1));
        Assert.All(seen.Zip(seen.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));
        // A clone of the enemy sampled at 6 s stands near y = 4 at 8 s.
        Assert.InRange(GameObject.Find("FinalEnemy " + seen[2] + "(Clone)").transform.position.y, 3.9f, 4.1f);
        Assert.False(delay.panel.activeSelf);
        // With EndTime 9, the panel is still hidden at 8 s. It shows by 9.1 s and freezes time.
        Run(1.1f);
        Assert.True(delay.panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Only two FinalEnemy clones remain by then.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name.StartsWith("FinalEnemy")));

        // Exit switches the mixer to pauseOn. The scene changes only after the transition gets
        // OnAnimationOver and a frame passes, and it lands on scene 0.
        final.BExit();
        Assert.Same(level.pauseOn, level.mixer.currentSnapshot);
        level.transition.SendMessage("OnAnimationOver");
        EngineHost.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }
}

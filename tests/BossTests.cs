/*
 * Plays the three boss fights in their scenes, each built by hand from the named objects the boss
 * scripts look up. LauncherLevel must run first because it fills the shared fields level, freeze,
 * launcher and attackManager, which Boss, ThirdBoss and the tests then read. Boss adds a body with
 * health, fall and safe-mode parts, and Begin starts the level before any time is run. The tests
 * tap bosses and weapons with the level's click prefab and check hit points, bar colours, launcher
 * timing, gate animations, level unlocks and the win panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Bosses 1 to 3, each in its scene: the named objects the boss scripts look up, on a level.</summary>
public class BossTests : EngineTest
{
    /// <summary>
    /// LauncherLevel sets these four fields, and each test calls it either directly or through
    /// ThirdBoss before it reads them.
    /// </summary>
    Level level;
    Freeze freeze;
    Enemy launcher;
    GameObject attackManager;
    /// <summary>
    /// Red at 0 and green at 1, so a bar a quarter full reads (0.75, 0.25, 0), which B1 checks
    /// after three of four hits.
    /// </summary>
    static readonly Gradient RedToGreen = new Gradient
    {
        colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(0, 1, 0), 1) },
    };

    /// <summary>A boss level with the "Boss attack manager", its launcher below it, and "CloudsNight".</summary>
    void LauncherLevel(int buildIndex)
    {
        level = BossLevel(buildIndex);
        // Looked up rather than created, because BossLevel has already added the FreezeButton that
        // carries the Freeze component.
        freeze = Object.FindObjectOfType<Freeze>();
        Level.Add<SpriteRenderer>("CloudsNight");
        attackManager = new GameObject("Boss attack manager");
        launcher = Level.Add<Enemy>("Launcher");
        // The launcher is a child of the manager, so deactivating the manager when the boss dies,
        // as B1 expects, also takes the launcher out of the hierarchy.
        launcher.transform.SetParent(attackManager.transform);
        // The rocket has hp 1, harm 1 and speed 0, so a launched rocket stays where it appears, at
        // the door at (0, 4).
        launcher.projectile = Level.Enemy<ProjectileStandart>("Rocket", 1, 1, 0f).gameObject;
        launcher.door = new GameObject("Door");
        launcher.door.transform.position = new Vector3(0, 4);
        launcher.LaunchSound = Level.Sound("LaunchSound");
        // Starts at 6; B1 expects 3.5 once the intro ends and 3.15 after three hits.
        launcher.setTimer = 6;
    }

    /// <summary>
    /// A tap is a click prefab instance placed at the target's position; the tests run a short step
    /// afterwards so that the hit registers.
    /// </summary>
    static GameObject Tap(Level level, GameObject at) => Object.Instantiate(level.clickPrefab, at.transform.position, Quaternion.identity);

    /// <summary>A boss body with its health bar, its fall, its drift and its safe mode.</summary>
    GameObject Boss(string name, int fullHP)
    {
        var boss = new GameObject(name) { tag = "Boss" };
        boss.AddComponent<SpriteRenderer>();
        var body = boss.AddComponent<PolygonCollider2D>();
        // A trigger while the boss is alive; B1 expects it to be solid after the fall.
        body.isTrigger = true;
        body.size = new Vector2(3, 2);
        boss.AddComponent<Rigidbody2D>().mass = 1000;
        var canvas = Level.Panel(name + " HP canvas", true);
        // The fall gets the same canvas; when freeze is on, the test expects this canvas to be
        // inactive.
        boss.AddComponent<BossInSafe>().bossHPCanvas = canvas;
        var hp = boss.AddComponent<BossMainHP>();
        hp.bossHP = Level.Add<Slider>("BossHP");
        // Health starts at fullHP, and each tap in these tests takes off one point: 4 - 3 leaves 1
        // on the slider in B1, and 10 - 1 leaves 9 in B2.
        hp.fullHP = fullHP;
        hp.fillImage = Level.Add<Image>("BossHPFill");
        hp.gradientColor = RedToGreen;
        hp.damageEffect = Level.Effect("BossDamage");
        hp.bossDamageSound = Level.Sound("BossDamageSound");
        hp.bossDestroyEffect = Level.Effect("BossDestroy");
        hp.bossDestroySound = Level.Sound("BossDestroySound");
        var fall = boss.AddComponent<BossFallingProcess>();
        fall.bossHPCanvas = canvas;
        fall.smokeTrail = Level.Add<ParticleSystem>("SmokeTrail");
        fall.smokeTrail.transform.SetParent(boss.transform);
        fall.bossFallingSound = Level.Sound("FallingSound");
        return boss;
    }

    /// <summary>
    /// Levels up to 3 are unlocked beforehand, so beating this boss raises the unlock to 4 and
    /// saves it as SaveLevel.
    /// </summary>
    [Fact]
    public void B1_TheIntroBringsTheBossWhoFallsToTheTaps()
    {
        LevelManager.unlockedLevelNumber = 3;
        LauncherLevel(3);
        var boss = Boss("Boss-1", 4);
        var drift = boss.AddComponent<BossSmoothMovement>();
        drift.speed = 1;
        drift.startWaitTime = 1;
        drift.whooshSound = Level.Sound("Whoosh");
        drift.sceneMusicOn = GameObject.Find("MusicSound");
        // The fall is told which drift to stop; B1 expects the drift to be disabled once the boss
        // dies.
        boss.GetComponent<BossFallingProcess>().disableBossMovement = drift;
        // Hidden until the intro object brings it in; the test waits up to 2 s for it to become
        // active.
        boss.SetActive(false);
        var intro = Level.Add<TestCube>("TestCube");
        intro.boss1 = boss;
        intro.points = Enumerable.Range(0, 6).Select(i => new GameObject("Waypoint " + i)).ToArray();
        // The waypoints run from right to left at y 3, with x = 6, 4, 2, 0, -2, -4.
        for (int i = 0; i < 6; i++) intro.points[i].transform.position = new Vector3(6 - 2 * i, 3);
        intro.speed = 1;
        intro.setTimer = 0.5f;
        intro.boss1IntroRacedSound = EngineHost.Prefab("IntroSound");
        Begin(level);
        Run(1.2f);
        Assert.Equal(new Vector3(2, 3), intro.transform.position);
        Assert.False(boss.activeSelf);
        Assert.True(EngineHost.RunUntil(() => boss.activeSelf, 2));
        Run(0.05f);
        // The intro object is expected to be gone once the boss appears.
        Assert.True(intro == null);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "IntroSound(Clone)"));
        Assert.True(drift.sceneMusicOn.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(3.5f, launcher.setTimer);

        var hp = boss.GetComponent<BossMainHP>();
        // These taps take three of the four hit points and leave 1 on the slider.
        for (int hit = 1; hit <= 3; hit++)
        {
            Tap(level, boss);
            Run(0.05f);
        }
        Assert.Equal(1f, hp.bossHP.value);
        Assert.Equal(new Color(0.75f, 0.25f, 0), hp.fillImage.color);
        Assert.Equal(3.15f, launcher.setTimer, 3);
        Assert.Equal(3, level.stats.Get<int>("hitCounter"));

        // A rocket is on screen when the boss dies; the last tap is expected to clear every
        // Enemy-tagged object and leave destroyEnemiesCounter at 1.
        Object.Instantiate(launcher.projectile, new Vector3(5, 5), Quaternion.identity);
        Tap(level, boss);
        Run(0.05f);
        Assert.Equal(1, level.stats.Get<int>("destroyEnemiesCounter"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.False(attackManager.activeSelf);
        Assert.False(drift.enabled);
        // The falling body is given gravity; the test then waits up to 4 s for the destroy effect
        // to appear and the boss to pass y -2.
        Assert.Equal(1f, boss.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(boss.GetComponent<BossFallingProcess>().smokeTrail.isPlaying);

        Assert.True(EngineHost.RunUntil(() => GameObject.Find("BossDestroy(Clone)") != null && boss.transform.position.y < -2, 4));
        Assert.False(boss.GetComponent<PolygonCollider2D>().isTrigger);
        // The sprite is expected to stay for 2.9 s and be gone 0.2 s later; the win panel follows
        // after another 2.1 s.
        Run(2.9f);
        Assert.True(boss.GetComponent<SpriteRenderer>().enabled);
        Run(0.2f);
        Assert.False(boss.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(4, LevelManager.unlockedLevelNumber);
        Run(2.1f);
        Assert.True(level.panelWin.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("SaveLevel"));
    }

    /// <summary>
    /// After 4.7 s one rocket is expected at the door's (0, 4) and the drifting boss should have
    /// left the origin. Turning freeze on should then disable the boss collider and hide its health
    /// canvas.
    /// </summary>
    [Fact]
    public void TheBossIsSafeWhileFrozenAndTheLauncherFiresFromItsDoor()
    {
        LauncherLevel(2);
        var boss = Boss("Boss-1", 4);
        var drift = boss.AddComponent<BossSmoothMovement>();
        drift.sceneMusicOn = GameObject.Find("MusicSound");
        drift.whooshSound = Level.Sound("Whoosh");
        drift.speed = 2;
        Begin(level);
        Run(4.7f);
        Assert.Equal(1, GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.transform.position == new Vector3(0, 4)));
        Assert.NotEqual(new Vector3(0, 0), boss.transform.position);
        Assert.True(boss.GetComponent<PolygonCollider2D>().enabled);
        freeze.freezeON = true;
        Run(0.05f);
        Assert.False(boss.GetComponent<PolygonCollider2D>().enabled);
        Assert.False(boss.GetComponent<BossInSafe>().bossHPCanvas.activeSelf);
    }

    [Fact]
    public void ALauncherWithNothingToLaunchStaysQuiet()
    {
        LauncherLevel(3);
        // With no projectile, the launcher is expected to create no launch sound during 4 s.
        launcher.projectile = null;
        Begin(level);
        Run(4);
        Assert.Null(GameObject.Find("LaunchSound(Clone)"));
    }

    /// <summary>
    /// The flak aims at (0, 5) with a queue timer of 1. Within 1 s it is expected to fire 4 or 5
    /// shells, each moving at 6 units per second almost straight up and gone 3 s later.
    /// </summary>
    [Fact]
    public void TheFlackFiresBurstsAtItsAim()
    {
        LauncherLevel(3);
        var flac = Level.Add<Flac>("Flac");
        flac.aim = new GameObject("Aim");
        flac.aim.transform.position = new Vector3(0, 5);
        flac.flacShellsound = Level.Sound("FlacSound");
        flac.flacShell = EngineHost.Prefab("FlacShell");
        // Zero gravity, so the checked velocity is the firing velocity alone.
        flac.flacShell.AddComponent<Rigidbody2D>().gravityScale = 0;
        flac.flacShell.AddComponent<FlackShell>().shellSpeed = 2;
        flac.timerQue = 1;
        Begin(level);
        Run(1);
        var shells = GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == "FlacShell(Clone)").ToList();
        Assert.InRange(shells.Count, 4, 5);
        var velocity = shells[0].GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(6f, velocity.magnitude, 3);
        Assert.True(velocity.y > 5.9f);
        Run(3);
        Assert.True(shells[0] == null);
    }

    /// <summary>
    /// The boss starts above the screen at (0, 9) and glides to its start point at (0, 2) with its
    /// collider and movement off, then cycles through points at x -6, 0 and 2. Reaching point 1
    /// arms the bombs and the sweep, which are expected to stop 0.4 s later and leave the collider
    /// on.
    /// </summary>
    [Fact]
    public void B2_TheSecondBossGlidesInThenCyclesItsPoints()
    {
        LauncherLevel(5);
        var sweep = attackManager.AddComponent<Boss2AttackManager>();
        sweep.rocketType = Level.Enemy<ProjectileStandart>("SweepRocket", 1, 1, 0f).gameObject;
        sweep.pointX = 8;
        // With this 0.05 s step, the test expects 5 to 7 sweep rockets in the 0.4 s window.
        sweep.setTimer = 0.05f;
        var boss = Boss("Boss-2", 10);
        boss.transform.position = new Vector3(0, 9);
        var intro = boss.AddComponent<Boss2Intro>();
        intro.startPoint = new GameObject("StartPoint");
        intro.startPoint.transform.position = new Vector3(0, 2);
        intro.electricTrail = Level.Add<ParticleSystem>("ElectricTrail");
        var move = boss.AddComponent<Boss2Movement>();
        move.points = new[] { -6, 0, 2 }.Select(x => new GameObject("Point").transform).ToArray();
        for (int i = 0; i < 3; i++) move.points[i].position = new Vector3(new[] { -6, 0, 2 }[i], 2);
        move.electricTrail = intro.electricTrail;
        move.Boss2WhooshSound = Level.Sound("Whoosh");
        var bombs = boss.AddComponent<Boss2BombTimer>();
        bombs.projectile = Level.Enemy<Bomb>("Boss2Bomb", 1, 1, 0f).gameObject;
        bombs.dropSound = Level.Sound("DropSound");
        // Bombs reload every 0.1 s but stay disabled until the boss reaches a point; 2 or 3 bombs
        // are expected in the window.
        bombs.Set("reloadingTime", 0.1f).enabled = false;
        boss.GetComponent<BossFallingProcess>().disableBossMovement = move;
        Begin(level);
        Assert.False(move.enabled);
        Assert.False(boss.GetComponent<PolygonCollider2D>().enabled);
        // The trail emits 25.3 while gliding in and 100 once movement takes over.
        Assert.Equal(25.3f, intro.electricTrail.emission.rateOverTime);
        Assert.True(EngineHost.RunUntil(() => move.enabled, 6));
        Assert.False(intro.enabled);
        Assert.True(GameObject.Find("MusicSound").GetComponent<AudioSource>().isPlaying);

        Run(0.5f);
        Assert.Equal(100f, intro.electricTrail.emission.rateOverTime);
        Assert.Equal(new Vector3(-6, 2), boss.transform.position);
        Assert.False(boss.GetComponent<PolygonCollider2D>().enabled);
        Assert.True(EngineHost.RunUntil(() => move.pointIndex == 1, 6));
        Assert.True(bombs.enabled && sweep.go);
        Run(0.4f);
        Assert.False(bombs.enabled || sweep.go);
        // With pointX 8, the manager is expected to end at (-8, 6).
        Assert.Equal(new Vector2(-8, 6), (Vector2)attackManager.transform.position);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.name == "SweepRocket(Clone)"), 5, 7);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.name == "Boss2Bomb(Clone)"), 2, 3);
        Assert.True(boss.GetComponent<PolygonCollider2D>().enabled);

        // Point 2 is reached, and then point 0 within 1.3 s, so the index wraps back to the start.
        Assert.True(EngineHost.RunUntil(() => move.pointIndex == 2, 6.1f));
        Assert.True(EngineHost.RunUntil(() => move.pointIndex == 0, 1.3f));
        Tap(level, boss);
        Run(0.05f);
        // One tap against fullHP 10 leaves 9.
        Assert.Equal(9f, boss.GetComponent<BossMainHP>().currentHP);
    }

    /// <summary>The third boss with three gated weapons of one hp each, and its main gate.</summary>
    Boss3actions ThirdBoss()
    {
        // Build index 8 is "Level 6" in EngineTest.Scenes.
        LauncherLevel(8);
        var fon = Level.Add<SpriteRenderer>("Fon-1");
        fon.gameObject.AddComponent<Blink>();
        var boss = Level.Add<SpriteRenderer>("Boss-3").gameObject;
        boss.AddComponent<Blink>();
        boss.AddComponent<PolygonCollider2D>();
        var launcherOnBoss = boss.AddComponent<Enemy>();
        // The boss's own launcher starts disabled; B3 expects it to be enabled after the first
        // action.
        launcherOnBoss.enabled = false;
        boss.AddComponent<BossInSafe>().bossHPCanvas = Level.Panel("Boss-3 canvas", true);
        var drift = boss.AddComponent<BossSmoothMovement>();
        drift.sceneMusicOn = GameObject.Find("MusicSound");
        drift.whooshSound = Level.Sound("Whoosh");
        var actions = boss.AddComponent<Boss3actions>();
        actions.bossDeath = Level.Effect("BossDeath");
        actions.supremeDestroyer = Level.Effect("SupremeDestroyer");
        // Gates 0 to 2 carry the Gate tag, and the fourth is the untagged MAIN GATE. Their weapons
        // sit at x = -6, -2, 2 and 6, start inactive and have one hit point each.
        for (int i = 0; i < 4; i++)
        {
            var gate = Level.Add<Animation>(i < 3 ? "Gate " + i : "MAIN GATE", i < 3 ? "Gate" : "Untagged").gameObject.AddComponent<Gate>();
            gate.weapon = Level.Add<BoxCollider2D>("Weapon " + i).gameObject;
            gate.smoke = Level.Panel("Smoke " + i, false);
            gate.gateL = Level.Panel("Gate L " + i, true);
            gate.gateR = Level.Panel("Gate R " + i, true);
            gate.weapon.transform.position = new Vector3(-6 + 4 * i, 0);
            var weapon = gate.weapon.AddComponent<Boss3Weapon>();
            weapon.fullHP = 1;
            weapon.weaponHealth = Level.Add<Slider>("WeaponHP");
            weapon.fillImage = Level.Add<Image>("WeaponFill");
            weapon.gradientColor = RedToGreen;
            weapon.damageSound = Level.Sound("WeaponHit").GetComponent<AudioSource>();
            weapon.destroySound = Level.Sound("WeaponDestroyed").GetComponent<AudioSource>();
            // One effect serves for both damage and destruction.
            weapon.damageEffect = weapon.destroyEffect = Level.Effect("WeaponEffect");
            weapon.hpBar = Level.Panel("WeaponHPBar", false);
            gate.weapon.SetActive(false);
        }
        Begin(level);
        return actions;
    }

    static Animation Gate(string name) => GameObject.Find(name).GetComponent<Animation>();

    /// <summary>
    /// The action timer starts at 10. Cutting it to 0.1 s makes an action open Gate 0, enable the
    /// launcher and re-arm the timer somewhere between 5.5 and 11 s. Losing a weapon makes the
    /// backdrop and the boss blink; losing the third destroys the boss, raises the unlock from 8 to
    /// 9, and the win panel shows after 8.1 s.
    /// </summary>
    [Fact]
    public void B3_GatesOpenAndTheThirdLostWeaponKillsTheBoss()
    {
        LevelManager.unlockedLevelNumber = 8;
        var boss = ThirdBoss();
        Assert.Equal(10f, boss.timer);
        boss.timer = 0.1f;
        Run(0.2f);
        Assert.InRange(boss.timer, 5.5f, 11f);
        Assert.True(boss.GetComponent<Enemy>().enabled);
        Assert.Equal(new[] { "GatesOpen" }, Gate("Gate 0").played);
        Assert.Empty(Gate("MAIN GATE").played);
        var weapons = Enumerable.Range(0, 3).Select(i => GameObject.Find("Weapon " + i)).ToArray();
        Assert.All(weapons, w => Assert.True(w.activeSelf));

        Tap(level, weapons[0]);
        Run(0.05f);
        Assert.False(weapons[0].activeSelf);
        Assert.Equal(1, boss.weaponOff);
        Assert.Equal("RocketBlink", GameObject.Find("Fon-1").GetComponent<SpriteRenderer>().material.name);
        Assert.Equal("RocketBlink", boss.GetComponent<SpriteRenderer>().material.name);
        // About 2 s after the second action, gate 1 closes over its still active weapon, which
        // goes inactive one second later.
        Run(1.9f);
        Assert.Equal("GatesClose", Gate("Gate 1").played[^1]);
        Assert.True(weapons[1].activeSelf);
        Run(1);
        Assert.False(weapons[1].activeSelf);

        boss.timer = 0.1f;
        Run(0.2f);
        Tap(level, weapons[1]);
        // Weapon 0 is already lost, so these two taps bring the count to three.
        Tap(level, weapons[2]);
        Run(0.05f);
        Assert.True(boss == null);
        Assert.NotNull(GameObject.Find("SupremeDestroyer(Clone)"));
        Assert.Equal(9, LevelManager.unlockedLevelNumber);
        Run(8.1f);
        Assert.True(level.panelWin.activeSelf);
    }

    /// <summary>
    /// With weaponOff preset to 2, the action opens only the main gate and sets the drift speed to
    /// 2; weapon 3 is shown and then removed within 2 s. With the main weapon already destroyed,
    /// the next action shows smoke, hides both gate halves and adds no new clip.
    /// </summary>
    [Fact]
    public void WithTwoWeaponsLostOnlyTheMainGateOpensAndADestroyedWeaponLeavesSmoke()
    {
        var boss = ThirdBoss();
        boss.weaponOff = 2;
        boss.timer = 0.05f;
        Run(0.1f);
        Assert.Equal(new[] { "GatesOpen" }, Gate("MAIN GATE").played);
        Assert.Empty(Gate("Gate 0").played);
        Assert.Equal(2f, boss.GetComponent<BossSmoothMovement>().speed);
        Run(1);
        Assert.Equal("GatesClose", Gate("MAIN GATE").played[^1]);
        Assert.True(GameObject.Find("Weapon 3").activeSelf);
        Run(1);
        Assert.Null(GameObject.Find("Weapon 3"));

        var mainGate = Gate("MAIN GATE").GetComponent<Gate>();
        Object.Destroy(mainGate.weapon);
        boss.timer = 0.05f;
        Run(0.1f);
        Assert.True(mainGate.smoke.activeSelf);
        Assert.False(mainGate.gateL.activeSelf || mainGate.gateR.activeSelf);
        // Still only two clips: the open and the close from the first action.
        Assert.Equal(2, Gate("MAIN GATE").played.Count);
    }
}

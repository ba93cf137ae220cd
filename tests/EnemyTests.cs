/*
 * Checks the ordinary enemies in level scenes: wave counting and the banner between waves, and
 * taps that blink, score and destroy. It also covers contact with the base, the trap and the
 * ground, the multi rocket's split, the paths of cars, bombers, bombs and asteroids, and the
 * paratrooper's fall, landing and shooting. Enemies come from Level.Enemy, whose three numbers the
 * tests read as hp, harm and speed, and they are hit by placing the level's click prefab where
 * they stand.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest
{
    /// <summary>
    /// Only Enemy-tagged objects count, matched by their clone name, for example "Rocket(Clone)".
    /// </summary>
    static int Count(string name) => GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.name == name);

    static GameObject Hit(Level level, Vector3 at) => Object.Instantiate(level.clickPrefab, at, Quaternion.identity);

    /// <summary>
    /// Two rockets spawned 0.5 s apart are all out within 2 s, leaving 0 to come, but no banner
    /// appears while they live. SpawnNextWave is expected to raise the speed corrector to 1.05 and
    /// show 15 enemies left in wave 2.
    /// </summary>
    [Fact]
    public void L3_AWaveRunsOutThenTheBannerLeadsToTheNext()
    {
        EngineHost.Open(1);
        var level = Level.Build();
        level.spawner.waves[0].noOfEnemies = 2;
        level.spawner.waves[0].setSpawnInterval = 0.5f;
        Begin(level);
        Run(2);
        Assert.Equal(2, Count("Rocket(Clone)"));
        Assert.Equal("WAVE: 1", level.waveNumber.text);
        Assert.Equal("LEFT: 0", level.enemyCounter.text);
        Assert.Empty(level.spawner.animator.triggers);

        foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy")) Object.Destroy(enemy);
        Run(0.1f);
        Assert.Equal("Wave - 2", level.waveName.text);
        Assert.True(level.spawner.blockingPanel.activeSelf);
        Assert.Equal(new[] { "WaveComplete" }, level.spawner.animator.triggers);
        Assert.NotNull(GameObject.Find("CountdownSound(Clone)"));
        Run(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));

        level.spawner.SendMessage("SpawnNextWave");
        Assert.Equal(1.05f, level.spawner.enemySpeedCorrector, 5);
        Assert.False(level.spawner.blockingPanel.activeSelf);
        Run(0.5f);
        Assert.Equal("WAVE: 2", level.waveNumber.text);
        Assert.Equal("LEFT: 15", level.enemyCounter.text);
    }

    [Fact]
    public void TheBannerSpeaksRussianAndWaitsForTheGlobalDestroyer()
    {
        // Language index 2 is expected to give the Russian texts.
        PlayerPrefs.SetInt("LanguageIndex", 2);
        EngineHost.Open(1);
        var level = Level.Build();
        level.spawner.waves[0].noOfEnemies = 1;
        Begin(level);
        Run(0.5f);
        Assert.Equal("ВОЛНА: 1", level.waveNumber.text);
        // While this flag is set, the banner is held back even though no enemies are left.
        GlobalWinDestroyer.isGlobalDestroyer = true;
        foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy")) Object.Destroy(enemy);
        Run(0.2f);
        Assert.Empty(level.spawner.animator.triggers);
        GlobalWinDestroyer.isGlobalDestroyer = false;
        Run(0.1f);
        Assert.Equal("Волна - 2", level.waveName.text);
    }

    /// <summary>
    /// The rocket has 2 hp. The first tap only counts a hit and blinks it for under 0.15 s; the
    /// second destroys it, scores 1 and counts a destroyed enemy.
    /// </summary>
    [Fact]
    public void L4_TapsWearAnEnemyDownAndScore()
    {
        var level = StartedLevel();
        var rocket = Object.Instantiate(Level.Enemy<ProjectileStandart>("Rocket", 2, 1, 0f), new Vector3(3, 2), Quaternion.identity);
        Run(0.05f);
        Hit(level, new Vector3(3, 2));
        Run(0.05f);
        Assert.Equal("RocketBlink", rocket.GetComponent<SpriteRenderer>().material.name);
        Assert.Equal(1, level.stats.Get<int>("hitCounter"));
        Assert.Equal(0, level.score.score);
        var hitSound = GameObject.Find("HitSound(Clone)");
        // The hit sound is placed where the tap landed.
        Assert.Equal(new Vector3(3, 2), hitSound.transform.position);
        Run(0.1f);
        Assert.Equal("Sprites-Default", rocket.GetComponent<SpriteRenderer>().material.name);

        Hit(level, new Vector3(3, 2));
        Run(0.05f);
        Assert.True(rocket == null);
        Assert.Equal(1, level.score.score);
        Assert.Equal(2, level.stats.Get<int>("hitCounter"));
        Assert.Equal(1, level.stats.Get<int>("destroyEnemiesCounter"));
        Assert.NotNull(GameObject.Find("DestroyEffect(Clone)"));
    }

    /// <summary>
    /// Three harm-3 rockets are placed at once: into the ground at y -3.6, into the moved trap and
    /// into the base. All three are destroyed, only the one at the base costs hit points (10 - 3 =
    /// 7), and none of them scores.
    /// </summary>
    [Fact]
    public void BaseContactHurtsButTrapAndGroundOnlyEndTheEnemy()
    {
        var level = StartedLevel();
        var rocket = Level.Enemy<ProjectileStandart>("Rocket", 1, 3, 0f);
        var intoGround = Object.Instantiate(rocket, new Vector3(8, -3.6f), Quaternion.identity);
        level.trap.transform.position = new Vector3(-8, 2);
        var intoTrap = Object.Instantiate(rocket, new Vector3(-8, 2), Quaternion.identity);
        var intoBase = Object.Instantiate(rocket, new Vector3(1, -1.5f), Quaternion.identity);
        Run(0.05f);
        Assert.True(intoGround == null && intoTrap == null && intoBase == null);
        Assert.Equal(7, HeroStat.hp);
        Assert.Equal(0, level.score.score);
    }

    [Fact]
    public void ASpentPoolLeavesTheHitSilent()
    {
        var level = StartedLevel();
        // Every pooled object is set active so that none is free for the hit sound; the kill must
        // still happen and score.
        foreach (var sound in Pooler.SharedInstance.pooledObjects) sound.SetActive(true);
        var rocket = Object.Instantiate(Level.Enemy<ProjectileStandart>("Rocket", 1, 1, 0f), new Vector3(3, 2), Quaternion.identity);
        Hit(level, new Vector3(3, 2));
        Run(0.05f);
        Assert.True(rocket == null);
        Assert.Equal(1, level.score.score);
    }

    /// <summary>
    /// The multi rocket survives one tap and splits into three minis on the second. The kill scores
    /// 1 while hitCounter stays 0. The minis' colliders start off and are on after 0.8 s.
    /// </summary>
    [Fact]
    public void AMultiRocketLeavesThreeMinis()
    {
        var level = StartedLevel(1, waves: true);
        var multi = Object.Instantiate(level.multi, new Vector3(-4, 3), Quaternion.identity);
        Hit(level, new Vector3(-4, 3));
        Run(0.05f);
        Assert.True(multi);
        Hit(level, multi.transform.position);
        Run(0.05f);
        Assert.True(multi == null);
        Assert.Equal(3, Count("MiniRocket(Clone)"));
        Assert.Equal(1, level.score.score);
        Assert.Equal(0, level.stats.Get<int>("hitCounter"));
        Assert.False(GameObject.Find("MiniRocket(Clone)").GetComponent<BoxCollider2D>().enabled);
        Run(0.8f);
        Assert.True(GameObject.Find("MiniRocket(Clone)").GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void GroundEnemiesBombsAndAsteroidsMoveAsWritten()
    {
        StartedLevel();
        // Wherever they are placed, the car is expected to start at (12, -2.44) and the bomber at
        // (-12, 3).
        var car = Object.Instantiate(Level.Enemy<Car>("Car", 1, 1, 0.05f), new Vector3(0, 5), Quaternion.identity);
        Assert.Equal(new Vector3(12, -2.44f), car.transform.position);
        var plane = Level.Enemy<BomberPlane>("Bomber", 5, 1, 0.1f).Set("prolet", Level.Sound("Prolet").GetComponent<AudioSource>());
        var bomber = Object.Instantiate(plane, new Vector3(0, 0), Quaternion.identity);
        Assert.Equal(new Vector3(-12, 3), bomber.transform.position);
        Assert.NotNull(GameObject.Find("Prolet(Clone)"));
        var bomb = Object.Instantiate(Level.Enemy<Bomb>("Bomb", 1, 1, 1f), new Vector3(-6, 4), Quaternion.identity);
        var asteroid = Object.Instantiate(Level.Enemy<ProjectileAsteroid>("Asteroid", 1, 1, 2f), new Vector3(6, 4), Quaternion.identity);
        Run(1);
        // Speed per step times 50 steps in one second gives 12 - 0.05 * 50 = 9.5 and -12 + 0.1 *
        // 50 = -7.
        Assert.Equal(12 - 0.05f * 50, car.transform.position.x, 3);
        Assert.Equal(-12 + 0.1f * 50, bomber.transform.position.x, 3);
        Assert.Equal(new Vector3(-6, 4), bomb.transform.position);
        // The bomb keeps its place, tilted so that its right vector drops by 0.5, which is 30
        // degrees below the horizontal.
        Assert.Equal(-0.5f, bomb.transform.right.y, 3);
        // Speed 2 for 1 s moves the asteroid 2 units, heading left.
        Assert.Equal(2f, Vector2.Distance(asteroid.transform.position, new Vector2(6, 4)), 2);
        Assert.True(asteroid.transform.position.x < 6);
        Run(4);
        Assert.True(bomber == null);
    }

    [Fact]
    public void PitchChangerAndFloatingDamage()
    {
        StartedLevel();
        var pitch = Level.Add<AudioSource>("Hit");
        pitch.gameObject.AddComponent<PitchChanger>();
        var floating = Level.Add<TextMesh>("FloatingDamage").gameObject.AddComponent<FloatingDamage>();
        EngineHost.Frame();
        // The pitch is drawn from 0.7 to 1.3, and with the seed fixed at 7 in EngineTest it does
        // not come out as 1.
        Assert.InRange(pitch.pitch, 0.7f, 1.3f);
        Assert.NotEqual(1f, pitch.pitch);
        Assert.Equal("+1", floating.GetComponent<TextMesh>().text);
        // The animation-over message is expected to remove the floating text.
        floating.SendMessage("OnAnimationOver");
        EngineHost.Frame();
        Assert.True(floating == null);
    }

    /// <summary>A paratrooper as its prefab holds it, with its falling and firing forms.</summary>
    static Trooper TrooperPrefab()
    {
        var shell = EngineHost.Prefab("Shell");
        shell.AddComponent<Rigidbody2D>().gravityScale = 0;
        shell.AddComponent<BoxCollider2D>().isTrigger = true;
        // Shell harm is 2, so a shell reaching the base takes the hero from 10 to 8.
        shell.AddComponent<TrooperShell>().Set("trooperShellHarm", 2);
        var fire = Level.Enemy<TrooperFire>("TrooperFire", 1, 1, 0f);
        fire.trooperShell = shell;
        fire.trooperFireSound = Level.Sound("FireSound");
        fire.barell = new GameObject("Barrel");
        fire.barell.transform.SetParent(fire.transform);
        // The barrel sits 0.1 above the firing form's origin.
        fire.barell.transform.position = new Vector3(0, 0.1f);
        var falling = Level.Enemy<TrooperFalling>("TrooperFalling", 1, 1, 0f);
        falling.trooperGroundHitSound = Level.Sound("GroundHit");
        falling.rotationSpeed = 5;
        falling.GetComponent<Rigidbody2D>().gravityScale = 1;
        var trooper = EngineHost.Prefab("Trooper").AddComponent<Trooper>();
        trooper.tag = "Enemy";
        trooper.gameObject.AddComponent<Rigidbody2D>();
        var box = trooper.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(0.5f, 1.2f);
        trooper.trooperFireMode = fire.gameObject;
        trooper.trooperFallingMode = falling.gameObject;
        trooper.cutParticles = Level.Effect("Cut");
        trooper.cutSound = Level.Sound("CutSound");
        trooper.trooperFallingSound = Level.Sound("FallingSound");
        return trooper;
    }

    /// <summary>
    /// The trooper is expected to appear at y 6 on one side, with x in [-8, -3) or [3, 8), to land
    /// within 3 s and to leave one firing form. Its shell flies toward the middle at 10 units per
    /// second, so x = 5 gives a velocity x of -10.
    /// </summary>
    [Fact]
    public void L5_ALandedTrooperShootsTheBase()
    {
        StartedLevel();
        var trooper = Object.Instantiate(TrooperPrefab());
        EngineHost.Frame();
        var x = trooper.transform.position.x;
        Assert.True(x >= -8 && x < -3 || x >= 3 && x < 8);
        Assert.Equal(6f, trooper.transform.position.y, 1);
        Assert.True(EngineHost.RunUntil(() => trooper == null, 3));
        Assert.Equal(1, Count("TrooperFire(Clone)"));
        Run(2.05f);
        var shell = GameObject.Find("Shell(Clone)").GetComponent<Rigidbody2D>();
        Assert.Equal(-System.Math.Sign(x) * 10f, shell.velocity.x, 3);
        Assert.True(EngineHost.RunUntil(() => HeroStat.hp == 8, 1));
    }

    /// <summary>
    /// A tapped trooper scores and leaves one falling form. A trooper caught by the trap only ends
    /// and scores nothing; its falling form hits the ground within 3 s and leaves the ground-hit
    /// sound.
    /// </summary>
    [Fact]
    public void ATapKillScoresButATrapKillDoesNot()
    {
        var level = StartedLevel();
        var tapped = Object.Instantiate(TrooperPrefab());
        EngineHost.Frame();
        Hit(level, tapped.transform.position);
        Run(0.05f);
        Assert.True(tapped == null);
        Assert.Equal(1, level.score.score);
        Assert.Equal(1, level.stats.Get<int>("destroyEnemiesCounter"));
        Assert.Equal(1, Count("TrooperFalling(Clone)"));

        var trapped = Object.Instantiate(TrooperPrefab());
        EngineHost.Frame();
        level.trap.transform.position = trapped.transform.position;
        Run(0.05f);
        Assert.True(trapped == null);
        Assert.Equal(1, level.score.score);
        Assert.True(EngineHost.RunUntil(() => Count("TrooperFalling(Clone)") == 0, 3));
        Assert.NotNull(GameObject.Find("GroundHit(Clone)"));
    }
}

/*
 * Builds the GameObjects and components of a level scene in code, wires the game's components to
 * one another through their fields, and keeps in Level's fields the ones a caller needs. Common
 * makes what every scene has: the translation object, the music with its mixer, snapshots and
 * sound toggle, the statistics and the fade transition. Build calls Common, then adds the
 * hit-sound pool, the base with its hero stats, the trap, the ground, the score, and a camera that
 * carries the panels and the click handling. By default it then calls AddWaves, which makes the
 * enemy prefabs and the WaveSpawner. Prefabs come from EngineHost.Prefab and stay outside the
 * scene until Instantiate copies them. Program calls Build from sceneLoaded, right after the old
 * scene's objects have been cleared.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The host's part for a level scene: the objects that Unity would load from the scene file, with
/// the project's own components wired as the scene wires them. The tests build on it too.
/// </summary>
public class Level
{
    /// <summary>
    /// Filled by Common, Build and AddWaves, and a field whose step did not run stays null. Common
    /// alone sets only the music, mixer, snapshots, toggle, statistics, blocking panel and
    /// transition.
    /// </summary>
    public PanelCreate panel;
    public GameObject panelWin, panelLose, startFrame, pauseMenu, clickOff, blockingPanel;
    public Text coinsText, hpText, scoreText, waveNumber, enemyCounter, waveName;
    public SceneTransition transition;
    public MusicSound music;
    public AudioMixer mixer;
    public AudioMixerSnapshot pauseOn, pauseOff;
    public Toggle soundToggle;
    public StatCollector stats;
    public HeroStat hero;
    public GameObject trap, clickPrefab, standart, multi;
    public Score score;
    public WaveSpawner spawner;

    /// <summary>A prefab that removes itself after its life, as the game's effects do.</summary>
    public static GameObject Effect(string name, float life = 1f)
    {
        // The timer is set on the prefab itself, so every copy Instantiate makes carries the same
        // life, because components are copied field by field; the prefab gets no messages itself.
        var prefab = EngineHost.Prefab(name);
        prefab.AddComponent<ExpDestroy>().timer = life;
        return prefab;
    }

    public static GameObject Sound(string name)
    {
        // Uses Effect's default life of 1 second. The AudioSource keeps playOnAwake true, so each
        // copy is marked as playing when it is awoken.
        var prefab = Effect(name);
        prefab.AddComponent<AudioSource>();
        return prefab;
    }

    /// <summary>
    /// Returns the component, not the object, so callers reach the object through gameObject.
    /// </summary>
    public static T Add<T>(string name, string tag = "Untagged") where T : Component =>
        new GameObject(name) { tag = tag }.AddComponent<T>();

    /// <summary>
    /// A bare object whose activeSelf stands for the panel being shown; Program reads panelWin and
    /// panelLose this way to end its loop.
    /// </summary>
    public static GameObject Panel(string name, bool active)
    {
        var panel = new GameObject(name);
        panel.SetActive(active);
        return panel;
    }

    /// <summary>An enemy prefab: a trigger body tagged Enemy with the given Projectile type.</summary>
    public static T Enemy<T>(string name, int hp, int harm, float speed) where T : Projectile
    {
        // Zero gravity takes away the 9.81 fall of the physics step. The trigger box means its
        // contacts send OnTriggerEnter2D and it is never pushed out of solid colliders.
        var prefab = EngineHost.Prefab(name);
        prefab.tag = "Enemy";
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<Rigidbody2D>().gravityScale = 0;
        var box = prefab.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(0.6f, 0.6f);
        // Set writes each named field through reflection, private ones too, and returns the
        // component so the calls chain; a name that T and its bases lack throws
        // MissingFieldException.
        return prefab.AddComponent<T>().Set("damageEffect", Effect("DamageEffect")).Set("destroyEffect", Effect("DestroyEffect"))
            .Set("projectileHp", hp).Set("projectileHarm", harm).Set("projectileSpeed", speed);
    }

    /// <summary>What every scene holds: the translations, the music and mixer, the statistics and the fades.</summary>
    public static Level Common()
    {
        var level = new Level();
        Add<TranslatedInternalText>("TranslatedInternalText");

        level.mixer = new AudioMixer();
        // Both snapshots sit on the one mixer, and the music gets this pair and a group on the
        // same mixer.
        level.pauseOn = new AudioMixerSnapshot(level.mixer, "Pause");
        level.pauseOff = new AudioMixerSnapshot(level.mixer, "Game");
        level.soundToggle = Add<Toggle>("SoundToggle");
        level.music = Add<MusicSound>("MusicSound");
        // AudioSource.OnAwake plays only when playOnAwake and enabled are both true, so the music
        // source is not marked as playing when awoken.
        level.music.gameObject.AddComponent<AudioSource>().playOnAwake = false;
        level.music.Mixer = new AudioMixerGroup(level.mixer);
        level.music.pauseOn = level.pauseOn;
        level.music.pauseOff = level.pauseOff;
        level.music.sound = level.soundToggle;
        // The local fixes which MusicSound the listener calls. The toggle starts on and raises
        // onValueChanged only when its value changes, so setting it to true again calls nothing.
        var music = level.music;
        level.soundToggle.onValueChanged.AddListener(on => music.ToggleSound(on));

        level.stats = Add<StatCollector>("StatCollector");
        level.stats.newRecordDetected = Panel("NewRecord", false);

        level.blockingPanel = Panel("FadeBlockingPanel", true);
        level.transition = Add<SceneTransition>("SceneTransition");
        // This Animator only records SetTrigger names in its triggers list.
        level.transition.gameObject.AddComponent<Animator>();
        return level;
    }

    public static Level Build(bool waves = true)
    {
        var level = Common();

        var pooler = Add<Pooler>("Pooler");
        // Five copies of a HitSound prefab are asked for, each with an AudioSource and a 0.5
        // second DamageSoundDeactivator timer.
        pooler.objectToPool = EngineHost.Prefab("HitSound");
        pooler.objectToPool.AddComponent<AudioSource>();
        pooler.objectToPool.AddComponent<DamageSoundDeactivator>().timer = 0.5f;
        pooler.amountToPool = 5;

        Add<Animation>("PostProcessing").gameObject.AddComponent<PostProcessing>();

        // The base box spans x -2 to 2 and y -3.0 to -1.4. It has no Rigidbody2D, so the physics
        // step skips its pairs with other body-less colliders such as the ground.
        var baseObject = new GameObject("Base") { tag = "Base" };
        baseObject.transform.position = new Vector3(0, -2.2f);
        baseObject.AddComponent<SpriteRenderer>();
        baseObject.AddComponent<BoxCollider2D>().size = new Vector2(4, 1.6f);
        level.hpText = Add<Text>("HpText");
        var smoke = Add<ParticleSystem>("BaseSmoke");
        smoke.transform.SetParent(baseObject.transform);
        level.hero = baseObject.AddComponent<HeroStat>();
        level.hero.hpText = level.hpText;
        level.hero.baseSmoke = smoke;
        level.hero.damageEffect = Effect("BaseDamageEffect");
        level.hero.damageSound = Sound("BaseDamageSound");
        level.hero.HealEffect = Effect("HealEffect");
        level.hero.HealSound = Sound("HealSound");

        // The trap's default 1 x 1 trigger box spans y -3.19 to -2.19 and overlaps the base box:
        // the centres are 0.49 apart against a reach of 1.3. The trap has a body, so this pair
        // gets its enter messages on the first fixed step.
        level.trap = new GameObject("Trap") { tag = "Trap" };
        level.trap.transform.position = new Vector3(0, -2.69f);
        level.trap.AddComponent<Rigidbody2D>().gravityScale = 0;
        level.trap.AddComponent<BoxCollider2D>().isTrigger = true;

        // The 40 x 1 ground box spans y -4.5 to -3.5, below the base and the trap.
        var ground = new GameObject("Ground") { tag = "Ground" };
        ground.transform.position = new Vector3(0, -4f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);

        level.scoreText = Add<Text>("ScoreText");
        level.score = Add<Image>("Score").gameObject.AddComponent<Score>();
        level.score.scoreText = level.scoreText;

        // Camera.main finds this object by its tag. The screen mapping uses only the x and y
        // offsets from the camera, so world (0, 0) lands at screen (960, 540).
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<GlobalWinDestroyer>().Set("destroyEffect", Effect("GlobalDestroyEffect"));
        level.panelWin = Panel("PanelWin", false);
        level.panelLose = Panel("PanelLose", false);
        level.pauseMenu = Panel("PauseMenu", false);
        level.startFrame = Panel("StartFrame", true);
        level.clickOff = Panel("ClickOff", true);
        level.coinsText = Add<Text>("CoinsText");
        // panelWin, panelLose and coinsText go in by name through Set, and the rest by plain
        // assignment.
        level.panel = camera.AddComponent<PanelCreate>().Set("panelWin", level.panelWin).Set("panelLose", level.panelLose)
            .Set("coinsText", level.coinsText);
        level.panel.pauseMenu = level.pauseMenu;
        level.panel.StartFrame = level.startFrame;
        level.panel.clickOff = level.clickOff;
        level.panel.winSound = Sound("WinSound");
        level.panel.loseSound = Sound("LoseSound");

        // A trigger circle of the default 0.5 radius, with ClickDestroy's time at 0.3 seconds.
        level.clickPrefab = EngineHost.Prefab("Click");
        level.clickPrefab.tag = "Click";
        level.clickPrefab.AddComponent<Rigidbody2D>().gravityScale = 0;
        level.clickPrefab.AddComponent<CircleCollider2D>().isTrigger = true;
        level.clickPrefab.AddComponent<ClickDestroy>().time = 0.3f;
        var click = camera.AddComponent<Click>();
        click.clickAnim = level.clickPrefab;
        click.clickOn = Panel("ClickOn", false);

        if (waves) level.AddWaves();
        return level;
    }

    /// <summary>The WaveSpawner with a wave of ProjectileStandart and one with ProjectileMulti beside it.</summary>
    public void AddWaves()
    {
        // The MiniRocket is in neither wave; it is handed to the MultiRocket as its miniRocket.
        standart = Enemy<ProjectileStandart>("Rocket", 1, 2, 1.5f).gameObject;
        var mini = Enemy<ProjectileMini>("MiniRocket", 1, 1, 2f);
        mini.rotateSpeed = 5;
        var multiRocket = Enemy<ProjectileMulti>("MultiRocket", 2, 3, 1f);
        multiRocket.miniRocket = mini.gameObject;
        multi = multiRocket.gameObject;

        spawner = Add<WaveSpawner>("WaveSpawner");
        spawner.gameObject.AddComponent<Animator>();
        // Read back from the object, so it is the same Animator whose triggers list Program
        // watches for wave banners.
        spawner.animator = spawner.GetComponent<Animator>();
        spawner.waves = new[]
        {
            new Wave { waveName = "1", noOfEnemies = 8, typeOfEnemies = new[] { standart }, setSpawnInterval = 1.5f },
            new Wave { waveName = "2", noOfEnemies = 16, typeOfEnemies = new[] { standart, multi }, setSpawnInterval = 1.2f },
        };
        spawner.spawnPoints = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            spawner.spawnPoints[i] = new GameObject("SpawnPoint").transform;
            // Spawn points at x = -5, 0 and 5, all at y = 6, above the y < 5 line below which
            // Program taps enemies.
            spawner.spawnPoints[i].position = new Vector3(-5 + 5 * i, 6);
        }
        // Each chained assignment gives the spawner's field and Level's field the same Text.
        spawner.waveName = waveName = Add<Text>("WaveName");
        spawner.waveNumber = waveNumber = Add<Text>("WaveNumber");
        spawner.enemyCounter = enemyCounter = Add<Text>("EnemyCounter");
        spawner.blockingPanel = Panel("WaveBlockingPanel", false);
        spawner.launchSound = Sound("LaunchSound");
        spawner.countdownSound = Sound("CountdownSound");
    }
}

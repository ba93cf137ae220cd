using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine's state is global (PlayerPrefs, Time, the scripts' statics): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and fresh script statics, as a new run of the game does,
/// and fails if a script threw during its frames.
/// </summary>
public abstract class EngineTest : IDisposable
{
    public static readonly string[] Scenes =
        { "Main menu", "Level 1", "Level 2", "1 Level Boss-1", "Level 3", "Level 4", "Challenge", "Level 5", "Level 6", "Challenge 2", "Final" };

    protected EngineTest()
    {
        EngineHost.Reset(Scenes);
        UnityEngine.Random.InitState(7);
        foreach (var (field, value) in FirstStatics)
            field.SetValue(null, value is Array array ? array.Clone() : value);
    }

    /// <summary>The scripts' static fields as a new run of the game has them.</summary>
    static readonly List<(FieldInfo, object)> FirstStatics = typeof(HeroStat).Assembly.GetTypes()
        .Where(type => !type.ContainsGenericParameters)
        .SelectMany(type =>
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            return type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(field => !field.IsLiteral && !field.IsInitOnly)
                .Select(field => (field, field.GetValue(null) is Array array ? array.Clone() : field.GetValue(null)));
        }).ToList();

    protected static void Run(float seconds) => EngineHost.Run(seconds);

    /// <summary>A level scene, started and past its start frame.</summary>
    protected static Level StartedLevel(int buildIndex = 1, bool waves = false)
    {
        EngineHost.Open(buildIndex);
        var level = Level.Build(waves);
        Begin(level);
        return level;
    }

    /// <summary>The first frame, then the start frame's button.</summary>
    protected static void Begin(Level level)
    {
        EngineHost.Frame();
        level.panel.LevelStart();
    }

    /// <summary>The closing fade's animation event, then the frame that switches and the new scene's first.</summary>
    protected static void FadeOver(Level scene)
    {
        scene.transition.SendMessage("OnAnimationOver");
        EngineHost.Frame();
        EngineHost.Frame();
    }

    /// <summary>A boss level: the BossLevel marker and the Freeze button the bosses look up.</summary>
    protected static Level BossLevel(int buildIndex)
    {
        EngineHost.Open(buildIndex);
        new GameObject("BossLevel");
        var level = Level.Build(false);
        Level.Add<UnityEngine.UI.Image>("FreezeIcon");
        Level.Add<UnityEngine.UI.Button>("FreezeButton").gameObject.AddComponent<Freeze>();
        return level;
    }

    public virtual void Dispose() => Assert.Empty(EngineHost.Exceptions);
}

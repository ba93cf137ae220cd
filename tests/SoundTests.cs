/*
 * Checks that the menu level's sound toggle, the music object and the audio mixer agree with the
 * SoundEnabled pref. On means 0 on the exposed volume parameters, and off means -80 on both
 * SoundVolume and UIVolume. With no saved pref the toggle starts on and 1 is written. A saved 0
 * turns the toggle and mixer off at start.
 */
using UnityEngine;
using Xunit;

public class SoundTests : EngineTest
{
    /// <summary>
    /// Returns the value GetFloat writes out, ignoring whether the parameter was found.
    /// </summary>
    static float Volume(Level level, string name)
    {
        level.mixer.GetFloat(name, out var value);
        return value;
    }

    [Fact]
    public void M3_SoundToggleSavesAndSetsTheMixer()
    {
        EngineHost.Open(0);
        var level = Level.Build(false);
        EngineHost.Frame();
        Assert.True(level.soundToggle.isOn);
        // A default of -1 makes a key that was never written fail here instead of reading as 0.
        Assert.Equal(1, PlayerPrefs.GetInt("SoundEnabled", -1));
        Assert.Equal(0f, Volume(level, "SoundVolume"));

        level.soundToggle.isOn = false;
        Assert.Equal(-80f, Volume(level, "SoundVolume"));
        Assert.Equal(-80f, Volume(level, "UIVolume"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundEnabled"));

        // Calling ToggleSound(true) directly restores the UI volume and the pref without going
        // through the toggle.
        level.music.ToggleSound(true);
        Assert.Equal(0f, Volume(level, "UIVolume"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundEnabled"));

        // Pausing and unpausing switch the mixer between the level's two snapshots, and
        // PlaySceneMusic starts the music's AudioSource.
        level.music.PauseON();
        Assert.Same(level.pauseOn, level.mixer.currentSnapshot);
        level.music.PauseOFF();
        Assert.Same(level.pauseOff, level.mixer.currentSnapshot);
        level.music.PlaySceneMusic();
        Assert.True(level.music.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SavedSoundOffSwitchesTheToggleAndMixerOffAtStart()
    {
        PlayerPrefs.SetInt("SoundEnabled", 0);
        EngineHost.Open(0);
        var level = Level.Build(false);
        EngineHost.Frame();
        Assert.False(level.soundToggle.isOn);
        Assert.Equal(-80f, Volume(level, "SoundVolume"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundEnabled"));
    }
}

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: Unity's part for one level, through the engine stand-in. It builds the level's scene
// when the scene loads, presses the start frame's button, then plays as a player would: it taps
// where an enemy is (not at all with --no-tap) until the win or the lose panel shows. Every figure
// printed is read from the game's own objects and saved data.
bool tapping = !args.Contains("--no-tap");
EngineHost.Reset("Main menu", "Level 1", "Level 2");
Level level = null;
SceneManager.sceneLoaded += (scene, mode) => level = Level.Build();
EngineHost.Open(1);
EngineHost.Frame();
level.panel.LevelStart();

string shown = "";
int banners = 0;
float bannerTime = 0;
for (int frame = 0; frame < 60 * 600 && !level.panelWin.activeSelf && !level.panelLose.activeSelf; frame++)
{
    var enemy = GameObject.FindGameObjectsWithTag("Enemy").FirstOrDefault(e => e.transform.position.y < 5);
    if (tapping && enemy != null && frame % 15 == 0) EngineHost.Tap(Camera.main.WorldToScreenPoint(enemy.transform.position));
    EngineHost.Frame();
    // The WaveComplete banner's animation event starts the next wave once the banner has played.
    if (level.spawner.animator.triggers.Count > banners && (bannerTime += Time.deltaTime) > 2)
    {
        banners++;
        bannerTime = 0;
        Console.WriteLine("Banner: " + level.waveName.text);
        level.spawner.SendMessage("SpawnNextWave");
    }
    var now = $"{level.waveNumber.text}  {level.enemyCounter.text}  {level.scoreText.text}  base hp {level.hpText.text}";
    if (now != shown) Console.WriteLine(shown = now);
}
Console.WriteLine(level.panelWin.activeSelf ? "Win panel" : level.panelLose.activeSelf ? "Lose panel" : "No panel");
Console.WriteLine($"Coins paid: {level.coinsText.text}  TotalCoins: {PlayerPrefs.GetInt("TotalCoins")}  SaveLevel: {PlayerPrefs.GetInt("SaveLevel")}");
return level.panelWin.activeSelf || level.panelLose.activeSelf ? 0 : 1;

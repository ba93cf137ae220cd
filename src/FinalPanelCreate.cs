using UnityEngine;

public class FinalPanelCreate : MonoBehaviour
{
    private MusicSound musicSoundController;
    // Start is called before the first frame update
    void Start()
    {
        // Resets time in case the scene was opened from a paused state.
        Time.timeScale = 1;
        musicSoundController = FindObjectOfType<MusicSound>();
    }

    public void BExit()
    {
        musicSoundController.PauseON();
        SceneTransition.SwitchToScene(0);
    }
}

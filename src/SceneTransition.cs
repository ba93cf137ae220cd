/*
 * Fades between scenes. SwitchToScene shows a blocking panel, plays the closing animation and
 * starts loading the new scene with activation held back. OnAnimationOver releases activation and
 * sets the static playSceneOpening flag, which lasts through the load so the next scene's Start
 * plays the opening trigger and unpauses the music. Start must run before any switch, because it
 * sets instance and blockingPanel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransition : MonoBehaviour
{
    private Animator animator;
    private MusicSound soundChanger;
    public static SceneTransition instance;
    private AsyncOperation loadingSceneOperation;
    private static bool playSceneOpening;
    public static GameObject blockingPanel;

    public static void SwitchToScene(int numLvl)
    {
        blockingPanel.SetActive(true);
        instance.animator.SetTrigger("sceneClosing");
        instance.loadingSceneOperation = SceneManager.LoadSceneAsync(numLvl);
        // Holding activation back keeps the old scene showing until OnAnimationOver.
        instance.loadingSceneOperation.allowSceneActivation = false;
    }
    
    void Start()
    {
        blockingPanel = GameObject.Find("FadeBlockingPanel");
        blockingPanel.SetActive(false);
        instance = this;
        animator = GetComponent<Animator>();
        soundChanger = FindObjectOfType<MusicSound>();
        if (playSceneOpening == true)
        {
            blockingPanel.SetActive(false);
            soundChanger.PauseOFF();
            animator.SetTrigger("sceneOpening");
        }
    }

    public void NewGame()
    {
        soundChanger.PauseON();
        SwitchToScene(SceneManager.GetActiveScene().buildIndex+1);
    }

    public void LoadLevel(int numLvl)
    {
        soundChanger.PauseON();
        SwitchToScene(numLvl);
    }

    /// <summary>
    /// Loads build index 9 without pausing the music first.
    /// </summary>
    public void Challenge()
    {
        SwitchToScene(9);
    }
    public void Exit()
    {
        Debug.Log("Quit");
        Application.Quit();
    }

    public void OnAnimationOver()
    {
        playSceneOpening = true;
        instance.loadingSceneOperation.allowSceneActivation = true;
    }
}

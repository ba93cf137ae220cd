/*
 * Menu buttons store the chosen language index in PlayerPrefs and switch to the current scene
 * again so text-reading scripts pick it up in their Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Translater : MonoBehaviour {
   
    int languageIndex;

    public void English()
    {
        languageIndex = 1;                      //ВАЖНО! страны/языки в англ. раскладке, по порядку алфавита
        ReloadScene();
    }

    public void Russian()
    {
        languageIndex = 2;
        ReloadScene();
    }

    private void ReloadScene()
    {
        PlayerPrefs.SetInt("LanguageIndex", languageIndex);

        SceneTransition.SwitchToScene(SceneManager.GetActiveScene().buildIndex);

        Debug.Log(languageIndex);
    }

}

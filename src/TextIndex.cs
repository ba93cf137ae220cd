/*
 * Sets this object's Text to eng or rus according to the "LanguageIndex" key in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextIndex : MonoBehaviour
{
    public int languageIndex;
    private Text translatedText;

    [TextArea(3, 10)]
    public string eng;
    [TextArea(3, 10)]
    public string rus;

    public void Start()
    {
        translatedText = GetComponent<Text>(); //TEXT OBJECT
        languageIndex = PlayerPrefs.GetInt("LanguageIndex");
        // A missing key reads as 0 and falls back to 1.
        if (PlayerPrefs.GetInt("LanguageIndex") == 0)
        {
            languageIndex = 1; //ENGLISH bcs of no LI write
        }
        NewText();
    }

    /// <summary>
    /// Values other than 1 or 2 leave the text unchanged; the method can be called again after
    /// languageIndex changes.
    /// </summary>
    public void NewText() //TEXT
    {
        if (languageIndex == 1)
        {
            translatedText.text = eng; //translating text
        }

        if (languageIndex == 2)
        {
            translatedText.text = rus; //translating text
        }
    }
}

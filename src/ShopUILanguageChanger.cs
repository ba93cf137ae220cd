/*
 * Keeps one of the two shop UIs by reading "LanguageIndex" from PlayerPrefs: 1 destroys shopUIRu,
 * 2 destroys shopUIEng, and other values keep both.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUILanguageChanger : MonoBehaviour
{
    private int languageIndex;
    public GameObject shopUIEng;
    public GameObject shopUIRu;


    void Start()
    {
        languageIndex = PlayerPrefs.GetInt("LanguageIndex");
        // A missing key reads as 0, which is treated as index 1.
        if (PlayerPrefs.GetInt("LanguageIndex") == 0)
        {
            languageIndex = 1; //ENGLISH bcs of no LI write
            Debug.Log(languageIndex);
        }
        NewText(languageIndex);
    }

    public void NewText(int languageIndex)
    {
        if (languageIndex == 1)
        {
            Destroy(shopUIRu);
        }

        if (languageIndex == 2)
        {
            Destroy(shopUIEng);
        }
    }
}

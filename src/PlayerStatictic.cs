using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Displays saved statistics only. GetInt returns 0 for any key that has not been saved yet.
/// </summary>
public class PlayerStatictic : MonoBehaviour
{
    [SerializeField] private int clickCounter; // количество кликов из сохранения
    [SerializeField] private int destroyedEnemiesCounter; // количество уничтоженных врагов из сохранения
    [SerializeField] private int hitEnemiesCounter; // количество попаданий из сохранения
    [SerializeField] private int challengeMax; // рекорд челленджа из сохранения
    public Text accuracy; // указатель выводимого результата
    public Text destroyed; // указатель выводимого результата
    public Text challengeRecordNumber; // указетель на  выводимый результат
    
    void Start()
    {
        clickCounter = PlayerPrefs.GetInt("ClickCounter"); // загружаем сохраненное значение
        hitEnemiesCounter = PlayerPrefs.GetInt("HitCounter"); // загружаем сохраненное значение
        destroyedEnemiesCounter = PlayerPrefs.GetInt("DestroyedEnemiesCounter"); // загружаем сохраненное значение
        challengeMax = PlayerPrefs.GetInt("ChallengeMax"); // загружаем сохраненное значение
        DisplayPlayerStat(); // вывод значения 
    }

    private void DisplayPlayerStat()
    {
        // With zero clicks the division would be by zero, so accuracy shows 0 %.
        if(clickCounter > 0) // если переменная кликов больше  0
        {
            // Example: 45 hits from 60 clicks gives 75 %. More hits than clicks would show over
            // 100 %.
            int accuracyPercent = Mathf.RoundToInt(((float)hitEnemiesCounter / clickCounter) * 100); // доля попаданий от всех кликов, округленная в процентах
            accuracy.text = accuracyPercent.ToString() + " %"; // конвертируем значения, добавляем в текст знак процента
        }
        else
        {
            accuracy.text = "0 %"; // иначе точность равна нулю
        }
        destroyed.text = destroyedEnemiesCounter.ToString(); // и значение отображаются на тексте
        challengeRecordNumber.text = challengeMax.ToString(); // здесь же
    }
}

/*
 * Holds the interface strings in English and Russian as shared static arrays and copies the set
 * chosen by the saved language into newText, which other scripts index directly. Start fills both
 * tables, reads the stored language index and calls NewText. Readers such as WaveSpawner use fixed
 * positions (9 for the wave label, 10 for the remaining count), so both tables must keep the same
 * order and length.
 */
using UnityEngine;

public class TranslatedInternalText : MonoBehaviour {

    int languageIndex;

    /// <summary>
    /// Both tables are sized 19 and indexed in parallel, so entry i in eng and rus must be the same
    /// message.
    /// </summary>
    public static string[] eng = new string[19];
    public static string[] rus = new string[19];

    /// <summary>
    /// Static so any scene object can read it without a reference; it stays null until Start runs,
    /// and its entries stay null unless the index is 1 or 2.
    /// </summary>
    public static string[] newText;

    void Start()
    {
        //English
        eng[0] = "YOUR FP-COINS: ";
        eng[1] = "Choose an item and press BUY";
        eng[2] = "Reload: ";
        eng[3] = "UPGRADE IS MAX!\nСhoose another item!";
        eng[4] = "Not enough FP-coins.\nTry to get more!";
        eng[5] = "DONE!!!\n\nСhoose an item";
        eng[6] = " FP-COINS";
        eng[7] = "FP-COINS: ";
        eng[8] = "SCORE: ";
        eng[9] = "WAVE: ";
        eng[10] = "LEFT: ";
        eng[11] = "Hey, welcome to your base!!!\nYour purpose - defend the base!\n You are - our last stronghold!";
        eng[12] = "Look down.\nHere is slots for superweapons.\nYou can read the description and buy superweapons in the warehouse of main menu.";
        eng[13] = "This is your base and health points counter. Don't allows to destroy your base. Different enemies causes different damage. The less heath points, the less reward.";
        eng[14] = "This is the score counter.\nJust reach a target quantity and win!";
        eng[15] = "Now, tap the screen seweral times in different places.";
        eng[16] = "This rounds means air explosion. It is designed to destroy or damage your enemies on a certain area.";
        eng[17] = "Destroy enemies by taping ahead their movement.";
        eng[18] = "So! Let's try!\nDefend your base from missiles.";

        //Russian
        rus[0] = "ТВОИ FP-КОИНЫ: ";
        rus[1] = "Выбери предмет и нажми КУПИТЬ";
        rus[2] = "Перезарядка: ";
        rus[3] = "ПРОКАЧКА МАКСИМАЛЬНА!\nВыбери другой предмет!";
        rus[4] = "Недостаточно FP-коинов.\nДобудь больше!";
        rus[5] = "ГОТОВО!!!\n\nВыбери предмет";
        rus[6] = " FP-коинов";
        rus[7] = "FP-КОИНЫ: ";
        rus[8] = "ОЧКИ: ";
        rus[9] = "ВОЛНА: ";
        rus[10] = "ОСТАТОК: ";
        rus[11] = "Привет, добро пожаловать на базу!!!\nТвоя цель - защищать базу!\n Ты - наш последний оплот!";
        rus[12] = "Взгляни на панель внизу.\nЭто ячейки для супероружия.\nТы можешь прочесть описание и купить супероружие на складе в главном меню.";
        rus[13] = "Это твоя база и счетчик прочности. Не позволяй врагам уничтожить базу. Разные противники наносят разный урон. Чем меньше прочности останется, тем меньше награда за бой.";
        rus[14] = "Это счетчик очков.\nПросто набери необходимое количество очков для победы!";
        rus[15] = "Теперь нажми несколько раз на экран в разных местах.";
        rus[16] = "Эти круги символизируют воздушные разрывы. С их помощью ты можешь повреждать и уничтожать противников на некоторой площади.";
        rus[17] = "Поражай врагов касаясь экрана перед ними по траектории их движения.";
        rus[18] = "Итак! Давай-ка попробуем!\nЗащити свою базу от ракетной атаки.";

        languageIndex = PlayerPrefs.GetInt("LanguageIndex");
        newText = new string[eng.Length];

            // PlayerPrefs returns 0 when the key was never saved, so a first launch falls back to
            // English (1).
            if (PlayerPrefs.GetInt("LanguageIndex") == 0)
                languageIndex = 1;

            NewText(languageIndex);

    }

    /// <summary>
    /// Copies element by element into the already allocated newText; index 1 selects English, 2
    /// Russian, and any other value leaves newText unchanged.
    /// </summary>
    public void NewText(int languageIndex)
    {
        if (languageIndex == 1)
        {
            for (int i = 0; i < eng.Length; i++)
            {
                newText[i] = eng[i];
            }
        }

        if (languageIndex == 2)
        {
            for (int x = 0; x < rus.Length; x++)
            {
                newText[x] = rus[x];
            }
        }
    }
}

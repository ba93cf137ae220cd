using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial dialog. It types translated lines one at a time, highlights UI for some steps and waits
/// for ContinueDialog between lines.
/// </summary>
public class InstructionsManager : MonoBehaviour //скрипт для управления обучением
{
    public GameObject DialogPanelMain; //переменная для указания объекта панели диалога
    public GameObject falseScore; //переменная для указания объекта счета
    public Text DialogText; // переменная для указания объекта статичного текста
    private AudioSource letterSound; //переменная для указания объекта с компонентом AudioSource
    private string[] dialogLines; // массив, который хранит динамический текст
    private bool continueDialog; //переменная для указания окончания диалога
    public GameObject bomber; //переменная для указания объекта бомбардировщика
    public GameObject[] blinkingArrayUI; //массив для указания всех объектов с ивентом маячка
    public GameObject weaponPanelOff; //переменная для указания объекта панели с пушкой
    private bool writing = true; //переменная, разрешающая печатание текста

    public void Start()
    {

    }

    public void RunStudy() //метод для запуска этапа обучения
    {
        // Lines are the entries of TranslatedInternalText.newText from index 11 on, so 15 entries
        // give 4 lines. Fewer than 11 entries make the size negative, and the array creation
        // throws.
        dialogLines = new string[TranslatedInternalText.newText.Length - 11]; //присваиваем массиву такую длину, которая будет равна оставшимся элементам из переведенного массива
        for (int i = 0; i < dialogLines.Length; i++) //цикл
        {
            dialogLines[i] = TranslatedInternalText.newText[11 + i]; // присваиваем каждому элементу массива dialogLines значение элементов из переведенного массива начиная с 11-ого элемента и последующие
        }
        // Fetched here rather than in Start, so RunStudy must run before Writing plays any sound.
        letterSound = GetComponent<AudioSource>(); // устанавливаем переменную компонента звук
        StartCoroutine(RunStudyDialog()); //запускаем обучение
    }

    IEnumerator RunStudyDialog() //метод для неодновременного запуска окрашивания кнопок, окрашивания панелей, печатания текста
    {
        StartDialog(); //запускаем StartDialog()
        for (int i = 0; i < dialogLines.Length; i++) //запускаем цикл, который будет срабатывать пока переменная i не достигнет длины массива dialogLines 
        {
            // Cleared before typing starts. A ContinueDialog call made while the line is still
            // typing already counts, so the next line follows as soon as typing ends.
            continueDialog = false; //устанавливаем начальное значение переменной
            string dText = dialogLines[i]; // присваивает переменной dText значение элемента массива, на котором находится в очереди
            // The highlight depends on the line index. Indices 1, 2 and 3 light different UI, and
            // every other index switches all of it off.
            Blinking(i); // запускает метод, который по условию запускает маячок на соответствующий объект
            DialogText.text = dText; // переменная обновляет текст на статичном текстовом поле
            yield return StartCoroutine(Writing(dText)); // ожидая окончания работы метода Writing
            yield return new WaitUntil(() => continueDialog == true); //ожидаем пока переменная continueDialog не присвоит значение true
        }
        EndDialog(); // запускаем метод EndDialog()
    }

    public void StartDialog() // метод, который запускается при старте метода RunStudyDialog()
    {
        weaponPanelOff.SetActive(false); // выключаем панель пушки (при запуске игры она активна по умолчанию)
        DialogPanelMain.SetActive(true); //открываем панель для текста
        falseScore.SetActive(true); // открываем панель со счетом
    }

    public void ContinueDialog() // метод для установления условия на то, чтобы диалог продолжался дальше
    {
        continueDialog = true; // переменная будет принимать только истинное значение, то есть диалог будет продолжен
    }

    public void SkipDialog() // метод для пропуска обучения
    {
        // Stops the dialog and its typing, so no later line relights a highlight. Blinking(0)
        // switches all highlights off, because 0 matches none of the lit steps.
        writing = false; //отключаем процесс печатания текстов
        StopAllCoroutines(); // останавливаем диалог
        Blinking(0); // вызываем сброс маячка
        EndDialog(); //вызываем конец диалога
    }

    /// <summary>
    /// Also reached at the end of RunStudyDialog. This is the step that activates the bomber.
    /// </summary>
    public void EndDialog()
    {
        DialogPanelMain.SetActive(false); //выключаем панель диалога
        falseScore.SetActive(false); //выключаем панель со счетом
        bomber.SetActive(true); //включаем объект бомбардировщика 
    }

    IEnumerator Writing(string sentence) //метод для печатания текста
    {
        DialogText.text = ""; //устанавливаем дефолтное значение текста
        foreach (var letter in sentence.ToCharArray()) //запускаем цикл для каждой буквы переменной sentence
        {
            // When writing is false the loop still runs but adds nothing and never yields, so the
            // coroutine finishes in the same frame.
            if (writing) //если печатание включено на true
            {
                DialogText.text += letter; //то переменная DialogText меняет значение
                letterSound.Play(); // запускаем звук печатанания текста
                // WaitForSeconds uses scaled time, so typing halts while timeScale is 0.
                yield return new WaitForSeconds(0.03f); //ожидаем задержку печатания
            }
        }
    }
    /// <summary>
    /// Needs at least 9 entries, each with a BlinkingImage. The first Length - 3 entries form the
    /// step 1 group, and indices 6, 7 and 8 are used directly. With 9 entries, 0 to 5 are step 1, 6
    /// and 7 are step 2, and 8 is step 3.
    /// </summary>
    private void Blinking(int i) //метод для включения и выключения маячка
    {
        if (i == 1)
        {
            for (int q = 0; q < blinkingArrayUI.Length - 3; q++)
            {
                blinkingArrayUI[q].GetComponent<BlinkingImage>().StartBlink(1);
            }
        }
        else
        {
            for (int q = 0; q < blinkingArrayUI.Length - 3; q++)
            {
                blinkingArrayUI[q].GetComponent<BlinkingImage>().StartBlink(0);
            }
        }
        if (i == 2)
        {
            blinkingArrayUI[6].GetComponent<BlinkingImage>().StartBlink(1);
            blinkingArrayUI[7].GetComponent<BlinkingImage>().StartBlink(1);
        }
        else
        {
            blinkingArrayUI[6].GetComponent<BlinkingImage>().StartBlink(0);
            blinkingArrayUI[7].GetComponent<BlinkingImage>().StartBlink(0);
        }
        if (i == 3)
        {
            blinkingArrayUI[8].GetComponent<BlinkingImage>().StartBlink(1);
        }
        else
        {
            blinkingArrayUI[8].GetComponent<BlinkingImage>().StartBlink(0);
        }
    }
}

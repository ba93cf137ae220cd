using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Per-level flow: start frame, pause, win and lose panels, level unlocking and coin rewards in
/// PlayerPrefs. HeroStat reaches it through Camera.main, and WinCH needs GlobalWinDestroyer on the
/// same object.
/// </summary>
public class PanelCreate : MonoBehaviour
{
    public static int baseHp; //переменная для расчета базового значения монет
    private int savedCoins; //переменная для введения в цикл значения накопленных монет для дальнейшего присваивания значения переменной newTotalCoins
    private int newTotalCoins; //переменная для расчета и хранения новых монет
    [SerializeField] private GameObject panelWin; //переменная для получения объекта панели победы
    [SerializeField] private GameObject panelLose; //переменная для получения объекта панели проигрыша
    [SerializeField] private Text coinsText; // переменная для указания объекта текст
    public GameObject pauseMenu; // переменная для получения ссылки на объект
    public static bool GameIsPaused; // переменная для ссылки на точку паузы
    public GameObject StartFrame; //переменная для ссылки на объект стартовой рамки
    public GameObject clickOff; //переменная для ссылки на объект сккрывающий кликаемые компоненты
    public int sceneBuildIndex; // переменная для хранения перменных сцены
    public int saveLevel; // переменная для хранения перменных уровней игрока
    public GameObject winSound; //переменная для объекта звука победы
    public GameObject loseSound; //переменная для объекта звука проигрыша
    private GameObject bomberChallengeCanvas; // переменная для объекта canvas бомбардировщика челленджа
    private Score scoreCH; //переменная для получения информации
    private StatCollector addStat; //переменная для ссылки на скрипт
    private MusicSound musicSoundController; // переменная для ссылки на скрипт

    void Start()
    {
        musicSoundController = FindObjectOfType<MusicSound>(); // В переменную musicSoundController помещаем скрипт MusicSound
        addStat = FindObjectOfType<StatCollector>(); // В переменную addStat помещаем скрипт StatCollector        
        // Read once. It is compared with this scene's build index to decide whether a win unlocks
        // the next level.
        saveLevel = LevelManager.unlockedLevelNumber;   // Переменная получает номер открытого уровня
        sceneBuildIndex = SceneManager.GetActiveScene().buildIndex; // Переменная получает data с класса SceneManager и получает в нашу переменную номер сцены, которая в большинстве случаев последующий
        // The level starts frozen behind the start frame. LevelStart sets timeScale back to 1.
        Time.timeScale = 0f; // Останавливает время до начала уровня
        StartFrame.SetActive(true); // Объект в значение true, если было false
        // Read once. Every later save adds a reward to this snapshot, not to the value stored at
        // that moment.
        savedCoins = PlayerPrefs.GetInt("TotalCoins"); // Переменная хранит их значение после прекращения запуска игры
        scoreCH = FindObjectOfType<Score>(); // В переменную scoreCH Подгружаем скрипт Score
        //Обработка исключения, при которой если объект Bomber challenge будет отсутствовать и от него запросут компонент, то класс присвоит нул и программа не будет выдавать кучу ошибок
        try
        {
            // Find only returns active objects. When there is none, SetActive throws and the catch
            // leaves the field null. ActivateWinCHPanel uses this field without a null check.
            bomberChallengeCanvas = GameObject.Find("Bomber challenge");
            bomberChallengeCanvas.SetActive(true);
        }
        catch
        {
            bomberChallengeCanvas = null;
        }
    }

    public void LevelStart() //метод, который запускает уровень
    {
        musicSoundController.PauseOFF(); //запускает микс звука во время игры
        Time.timeScale = 1f;    // Убирает эффект замедления времени
        StartFrame.SetActive(false);    // Убирает рамку
    }
    public void Pause()     // Метод который срабатывает при нажатии кнопки паузы
    {
        pauseMenu.SetActive(true); // Включает объект паузы
        // GameIsPaused is static and shared. Resume and Restart set it back to false.
        Time.timeScale = 0f;    // Останавливает время в игре
        musicSoundController.PauseON(); // Заменяет микс на звучание паузы
        clickOff.SetActive(false); // Выключает плашку, чтобы определить кнопку выхода
        GameIsPaused = true; // поверяет статус для выключения AudioController и позволяет выполниться функции
    }

    public void Resume()    // Метод при котором игра возобновляет игровой процесс
    {
        pauseMenu.SetActive(false); // выключает меню паузы
        Time.timeScale = 1f;  // Запускает время
        musicSoundController.PauseOFF(); // Меняет микс
        clickOff.SetActive(true); // Включает плашку
        GameIsPaused = false; // Отображает статус игры 
    }
    public void Restart() // Метод перезапуска игры
    {
        pauseMenu.SetActive(false); // Выключает меню паузы        
        // Time stays at 0 through the transition. The next scene's Start sets it again.
        Time.timeScale = 0f; // Останавливает время в игре
        musicSoundController.PauseON(); // Заменяет микс на звучание паузы
        clickOff.SetActive(true); //Включает плашку, чтобы окончательно перезапустить сцену
        GameIsPaused = false; //Выключает статус игры
        SceneTransition.SwitchToScene(SceneManager.GetActiveScene().buildIndex); // Для перезапуска сцены, данные о сцене подгружаются и используются классом SceneTransition
    }
    public void BExit(int numberScenes) // Метод с возвращением в главное меню
    {
        Time.timeScale = 0f; // Останавливает время, чтобы запустить микс
        musicSoundController.PauseON(); // Запускает микс звучания при запуске сцены главного меню
        SceneTransition.SwitchToScene(numberScenes); // Переключает на сцену
        clickOff.SetActive(true); //Плашка отключения кликов включается, чтобы прекратить оставшиеся операции
        pauseMenu.SetActive(false); // Выключается меню паузы
    }

    public void GoNext() // Метод для перемещения по уровням
    {
        Debug.Log(sceneBuildIndex.ToString() + "/" + saveLevel.ToString());
        // Must match the scene name exactly. From this scene the build index advances by 2 instead
        // of 1.
        if (SceneManager.GetActiveScene().name == "1 Level Boss-1")
        {
            SceneTransition.SwitchToScene(SceneManager.GetActiveScene().buildIndex + 2);
        }
        else
        {
            SceneTransition.SwitchToScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
    public void GoChallenge() // Метод запуска сцены с челленждем
    {
        // A fixed build index, so the build order must keep the challenge scene at 6.
        SceneTransition.SwitchToScene(6);
    }
    public void Win(int panelDelay) // Метод победы на уровне, запускает панель победы с задержкой
    {
        // Invoke counts scaled time, so at timeScale 0.5 a panelDelay of 2 takes about 4 real
        // seconds.
        Time.timeScale = 0.5f; // Замедляет время до 50%
        Invoke("ActivateWinPanel", panelDelay); // Вызывает метод панели с задержкой
        musicSoundController.PauseON(); // Снова запускает микс звучания паузы на замедление, чтобы придать эффект панели победы
        addStat.SaveStat(); // Запускает метод записи в статистику акурасии, врагов и попаданий в челлендже
    }

    private void ActivateWinPanel() //Тригер победы
    {
        panelWin.SetActive(true); // Включает объект WinPanel.
        Instantiate(winSound, transform.position, Quaternion.identity); // Запускает звук победы как только включается панель
        // Only a win on the newest unlocked level pays the larger reward and unlocks the next one.
        // For example, build index 3 with saveLevel 3 unlocks 4.
        if (sceneBuildIndex == saveLevel) // если номер сцены равен номеру сохранения уровня
        {
            clickOff.SetActive(true); // то отключаются показания поиска компонентов для кликов 
            pauseMenu.SetActive(false); // и проверки того что объект паузы отключен
            // First clear pays hp × 10, so 7 hp gives 70 coins. A replay pays hp × 2 + build
            // index, so 7 hp on index 3 gives 17.
            baseHp = HeroStat.hp * 10; // то жизни героя переводятся на стандартное значения с десятикратным увеличением
            newTotalCoins = savedCoins + baseHp; // общая сумма монет увеличивается на награду
            coinsText.text = baseHp.ToString(); // процесс конвертации и отображения текста
            SaveData(); // команда для сохранения монет
            saveLevel++; // следует добавить еденицу в систему сохранения, чтобы открыть последующие уровни
            LevelManager.unlockedLevelNumber++; // так же в этой строке
            // Both the static counter and the saved key are raised, so the level map and
            // PlayerPrefs agree.
            PlayerPrefs.SetInt("SaveLevel", saveLevel); // здесь сохранение сохранения
        }
        else // если условия не соответствуют
        {
            clickOff.SetActive(true); // сохраняем 
            pauseMenu.SetActive(false); // все проверки
            baseHp = HeroStat.hp * 2 + sceneBuildIndex; // Также определить награду на основе хп
            newTotalCoins = savedCoins + baseHp; // и общая сумма монет устанавливается так же как сверху + 2х + индекс сцены
            coinsText.text = baseHp.ToString(); // и конвертацию отображения текста
            SaveData(); // А также сохранить монеты 
        }
        Time.timeScale = 0f; // останавливаем время на сцене
    }

    public void Lose() // метод для запуска поражения
    {
        Time.timeScale = 0.5f; // Замедляем время до 50%
        // One scaled second at timeScale 0.5 is about two real seconds.
        Invoke("ActivateLoosePanel", 1f); // Вызовем панель поражения через секунду
        musicSoundController.PauseON(); // Запускаем микс
        addStat.SaveStat(); // Запускает метод записи в статистику акурасии, врагов и попаданий в челлендже
    }

    private void ActivateLoosePanel() // метод, который вывод панель поражения на экран
    {
        panelLose.SetActive(true); // Активируем панель поражения
        Instantiate(loseSound, transform.position, Quaternion.identity); //Запускаем звук поражения
        Time.timeScale = 0f; // Замедляем время до 0 
    }
    public void WinCH() // метод для победы в челлендже
    {
        GetComponent<GlobalWinDestroyer>().GlobalEnemyDestructor(); // Запускаем метод глобального урона на компоненте глобального уничтожения по всем с тегом "Enemy"
        Invoke("ActivateWinCHPanel", 0.5f); // Запускаем метод с задержкой в полсекунды
        musicSoundController.PauseON(); // запускаем микс звучания паузы
        // scoreCH is found in Start. In a scene without a Score component it is null, and this
        // line throws.
        addStat.ChallengeMaxCompare(scoreCH.score); // запускаем метод для сравнения очков из челленджа и их сохранения
        addStat.SaveStat(); // запускаем метод для сохранения
    }

    private void ActivateWinCHPanel() // метод для вывода панели победы в чалл
    {
        panelWin.SetActive(true); // включаем панель победы
        bomberChallengeCanvas.SetActive(false); // выключаем канвас бомбардира
        Time.timeScale = 0f; // останавливаем время на сцене
        Instantiate(winSound, transform.position, Quaternion.identity); // запускаем звук и плюсы на экран панели победы
        clickOff.SetActive(true); // отключаем проверки поиска на кликание
        pauseMenu.SetActive(false); // проверку поиска компонентов
        // Challenge reward is the raw score, so 120 points add 120 coins.
        newTotalCoins = savedCoins + scoreCH.score; // общая сумма монет увеличивается на счет игрока
        coinsText.text = scoreCH.score.ToString(); // конвертируем и выводим на экран
        SaveData(); // сохраняем монеты
    }

    private void SaveData() // метод для сохранения монет
    {
        PlayerPrefs.SetInt("TotalCoins", newTotalCoins); // установить в переменную монет значение общей суммы монет
        // Both keys always receive the same total.
        PlayerPrefs.SetInt("TotalCoinsChecker", newTotalCoins); // установить в переменную общих монет проверку на значение тех же монет, что и в переменной монет, работает аналогично предыдущей строке
    }
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Level select. Children of this object are level buttons in order. The first unlockedLevelNumber
/// buttons are enabled; the rest get the lock sprite and are disabled.
/// </summary>
public class LevelManager : MonoBehaviour
{
    [SerializeField] private Sprite locked; //переменная для ссылки на объект с локом
    public static int unlockedLevelNumber = 1; // переменная для хранения количества открытых уровней на карте
    public GameObject salut; // переменная с объектом - салюта
    void Start()
    {
        // GetInt returns 0 when "SaveLevel" was never saved. That 0 is mapped to 1 below, so the
        // first level is always open.
        unlockedLevelNumber = PlayerPrefs.GetInt("SaveLevel"); //присваиваем переменной, которая будет подгружать значение из PlayerPrefs
        // Делаем условие если открытых миссий ноль, присваиваем значение 1. Если равно шести, присваиваем 7.
        if (unlockedLevelNumber == 0)
        {
            unlockedLevelNumber = 1;
        }
        else if (unlockedLevelNumber == 6)
        {
            // A saved 6 is read as 7, so seven buttons open.
            unlockedLevelNumber = 7;
        }
        else
        {
            unlockedLevelNumber = PlayerPrefs.GetInt("SaveLevel");
        }

        for (int i = 0; i < transform.childCount; i++) // Взятие всех дочерних элементов объекта LevelsCanvas
        {
            // Example: unlockedLevelNumber 3 enables children 0, 1 and 2.
            if (i < unlockedLevelNumber) // С помощью циклического оператора for определяет нужное количество открытых миссий
            {
                transform.GetChild(i).GetComponent<Button>().interactable = true; // Если номер меньше значения, объект становится активным(Получает доступ)
            }
            else
            {
                transform.GetChild(i).GetComponent<Image>().sprite = locked; //Если миссия заблокирована, подгружаем ей спрайт лок
                transform.GetChild(i).GetComponent<Button>().interactable = false; //И миссия становится неактивной
            }
        }
    }

    public void Reset() // метод, который возвращает игроку значение 1
    {
        unlockedLevelNumber = 1; // возвращаем тумблер в 1
        // Deletes every PlayerPrefs key, including coins, statistics and the sound setting, then
        // reloads this scene.
        PlayerPrefs.DeleteAll(); //удаляем переменные с PlayerPrefs за ненадобностью
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); //перезагружаем сцену
    }
    public void CHEAT() //метод, который запускается по одному секрету
    {
        // Saved, so on reload and in later sessions the first 11 level buttons open.
        PlayerPrefs.SetInt("SaveLevel", 11); //метод выводит все открытыми
        // Needs an active object named CHEATButton when this is called.
        Instantiate(salut, GameObject.Find("CHEATButton").transform.position, Quaternion.identity);//запускаем объект - салют
        SceneTransition.SwitchToScene(SceneManager.GetActiveScene().buildIndex); //вызываем перезагрузку сцены
    }
}

using UnityEngine;

/// <summary>
/// Runs on a challenge win. It removes the object named "Bomber tester" and every object tagged
/// Enemy, and leaves a destroy effect at each enemy.
/// </summary>
public class GlobalWinDestroyer : MonoBehaviour // скрипт для уничтожения всех врагов на экране, когда игрок побеждает
{
    [SerializeField] private GameObject destroyEffect; // переменная для получения объекта эффекта от уничтожения
    private GameObject[] enemiesOnScreen; // переменная для получения объектов типа GameObject массива со всеми объектами с тегом Enemy на сцене
    public static bool isGlobalDestroyer; // переменная для получения информации о том, что пора уничтожать врагов
    private GameObject bomberTester; // переменная для получения объекта Bomber tester

    void Start()
    {
        // The flag is static, so every instance shares it. Only Start sets it back to false.
        isGlobalDestroyer = false; // установление дефолтного значения переменной isGlobalDestroyer
    }

    public void GlobalEnemyDestructor() // метод, который запускается, когда свершается победа
    {
        // GameObject.Find matches by name and only finds active objects.
        bomberTester = GameObject.Find("Bomber tester"); // ищем объект Bomber tester по его названию (не писать теги!)
        Destroy(bomberTester); // уничтожаем объект Bomber tester
        isGlobalDestroyer = true; // устанавливаем значение переменной isGlobalDestroyer на true
        // FindGameObjectsWithTag returns only active objects. An empty result spawns no effects.
        enemiesOnScreen = GameObject.FindGameObjectsWithTag("Enemy"); //ищем все объекты с тегом Enemy и сохраняем их ссылки в ранее созданный массив enemiesOnScreen
        foreach(GameObject gb in enemiesOnScreen) //запускаем цикл по очереди перебирая каждый объект из этого массива
        {
            Instantiate(destroyEffect, gb.transform.position, Quaternion.identity); // запускаем эффект уничтожения на объект gb
            Destroy(gb); // уничтожаем объект gb
        }
    }
}

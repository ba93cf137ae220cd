using UnityEngine;

/// <summary>
/// Flashes the sprite white for 0.1 s, then returns it to gray and restarts the countdown to the
/// next flash.
/// </summary>
public class Flicker : MonoBehaviour
{
    private SpriteRenderer splash; // переменная, которая хранит компонент SpriteRenderer
    private float maxRandomTimer = 0.2f; // переменные для случайного периода рандомных ударов
    private float minRandomTimer = 0.2f;
    public float timer; //переменная для хранения текущего интервала до рандомного удара

    void Start()
    {
        splash = GetComponent<SpriteRenderer>(); //присваивание переменной значения компонента SpriteRenderer при старте игры
        ResetColor(); //вызов метода для присвоения значения интервала переменной timer при старте игры
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime; // уменьшает таймер отсчета до следующего рандомного удара
        if ( timer <= 0) // если таймер становится равным ( или меньшим) нулю
        {
            Splash(); // срабатывает метод Splash()
        }
    }
    private void Splash() // метод Splash()
    {
        splash.color = Color.white; //присваивается свойству компонента белый цвет
        // Invoke finds the method by name at runtime, so this string must match the ResetColor
        // method name.
        Invoke("ResetColor", 0.1f); // вызывается метод ResetColor() с задержкой 0.1 секунды
        timer = Mathf.Infinity; // следующий интервал задаст ResetColor(), чтобы Splash сработал один раз за вспышку
    }
    private float ResetColor() // метод ResetColor() возвращает новое значение таймера (float)
    {
        splash.color = Color.gray; //свойство компонента присваивается серый цвет
        // Both bounds are 0.2, so the interval is always 0.2 s.
        timer = Random.Range(maxRandomTimer, minRandomTimer); // метод присваивает таймеру случайное значение между minRandomTimer и maxRandomTimer
        return timer; // метод возвращает новое значение таймера
    }
}

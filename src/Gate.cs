using UnityEngine;

/// <summary>
/// The Animation component needs clips named "GatesOpen" and "GatesClose".
/// </summary>
public class Gate : MonoBehaviour //Скрипт для анимации открытия и закрытия ворот
{
    private Animation gates; //переменная для отображения анимации
    public GameObject weapon; // переменная для указания объекта пушки
    public GameObject smoke; // переменная для указания объекта дыма
    private bool isWeaponAlive; // переменная для определения жива ли пушка
    public GameObject gateL; // переменная для указания на ворота левые
    public GameObject gateR; // переменная для указания на ворота правые
    private int justToStopDoingDeath; // переменная для однократного срабатывания метода Death

    void Start()
    {
        gates = GetComponent<Animation>(); // присваивает переменной gates компонент Animation
        justToStopDoingDeath = 0; // Устанавливает дефолтное значение переменной justToStopDoingDeath
    }

    // Update is called once per frame
    void Update()
    {
        isWeaponAlive = weapon != null; // пушка жива, пока её объект не уничтожен
        if (isWeaponAlive == false) // если пушка больше не жива
        {
            justToStopDoingDeath += 1; // увеличиваем переменную justToStopDoingDeath на 1 раз
            Death(); // запускаем метод Death()
        }
    }

    /// <summary>
    /// Opens only while isWeaponAlive is true. It starts false, so a call before the first Update
    /// does nothing.
    /// </summary>
    public void OpenGate() // метод для запуска анимации открытия ворот
    {
        if (isWeaponAlive == true) // если пушка жива
        {
            gates.Play("GatesOpen"); // открывает ворота
            weapon.SetActive(true); // включаем пушку
            // Closing starts at 2 s and the cannon is switched off at 3 s, so the cannon stays
            // active for one second after the gate begins to close. Both delays run on scaled
            // time.
            Invoke("CloseGate", 2f); // закрывает ворота
            Invoke("StopWeapon", 3f); // останавливает пушку, чтобы она стреляла один раз
        }
    }

    /// <summary>
    /// Same sequence with shorter delays: the gate closes at 1 s and the cannon goes off at 2 s.
    /// </summary>
    public void OpenMainGate() // метод для запуска анимации открытия главных ворот
    {
        if (isWeaponAlive == true) // если пушка жива
        {
            gates.Play("GatesOpen"); // открывает ворота
            weapon.SetActive(true); // включаем пушку
            Invoke("CloseGate", 1f); // закрывает ворота
            Invoke("StopWeapon", 2f); // останавливает пушку
        }
    }

    private void CloseGate() // метод для запуска анимации закрытия ворот
    {
        gates.Play("GatesClose"); // определяет закрытие ворот
    }

    private void StopWeapon() // метод для остановки пушки
    {
        weapon.SetActive(false); // выключает пушку
    }

    private void Death() // метод для запуска смерти пушки
    {
        // The counter is raised before each call, so only the first call (counter 1) shows the
        // smoke and hides both gate halves.
        if (justToStopDoingDeath == 1) // если пушка полностью мертва
        {
            smoke.SetActive(true); //включаем эффект
            gateL.SetActive(false); //выключаем левые ворота
            gateR.SetActive(false); //выключаем правые ворота
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Boss healing drone. While Boss5HP.isHealingNeeded is true it flies to the HealPoint and heals
/// the boss on contact. Otherwise it flies back to its start point. Each Click-tagged hit costs it
/// 1 HP.
/// </summary>
public class HealingDrone : MonoBehaviour
{
    public GameObject damageEffect; // переменная для указания объекта с эффектом получения урона
    public GameObject damageSound; // переменная для указания объекта с звуком получения урона
    public GameObject destroyEffect; // переменная для указания объекта с эффектом уничтожения
    public GameObject destroySound; // переменная для указания объекта с звуком уничтожения
    public GameObject healingEffect; // переменная для указания объекта с эффектом лечения
    private float fullHP = 15f; // переменная для указания всех хп дрона
    public Slider droneHP; // переменная для получения компонента слайдер
    private float currentHP; // переменная для указания текущего хп дрона
    public Text droneHPText; // переменная для получения компонента текст
    public Image fillImage; // переменная для получения компонента img
    public Gradient gradientColor; // переменная для получения ссылки на объект Gradient, который отвечает за изменение цвета в зависимости от значения слайдер
    public GameObject droneStartPosition; // переменная для объекта, который фиксирует точку возрождения дрона
    private Boss5HP boss5Hp; // переменная для ссылки на скрипт Boss5HP, который находится на объекте Boss
    public float speed; // переменная для срости дрона
    private Transform target; // переменная с данными о положении объекта HealPoint
    public static bool isAlive; // переменная с данными о состоянии жизни дрона
    public GameObject droneHPCanvas; // переменная для объекта droneHPCanvas, который находится на объекте HealingDrone

    private void Start()
    {
        isAlive = true; // устанавливаем значение isAlive на true
        transform.position = droneStartPosition.transform.position; // перемещаем дрона в специальную точку droneStartPosition
        // If no active object carries the HealPoint or Boss tag at Start, FindGameObjectWithTag
        // returns null and the next member access throws.
        target = GameObject.FindGameObjectWithTag("HealPoint").transform; // присваиваем объект с тегом HealPoint в переменную target (состоит из данных типа Transform)
        boss5Hp = GameObject.FindGameObjectWithTag("Boss").GetComponent<Boss5HP>(); // присваиваем объект с тегом Boss и компонентом Boss5HP в переменную boss5Hp
        // Sampling the gradient at 1 gives the full-health colour. BarUpdate later samples
        // currentHP / fullHP.
        fillImage.color = gradientColor.Evaluate(1f); // устанавливаем дефолтное значение цвета полоски хп
        currentHP = fullHP; // присваиваем текущему хп полное хп
        droneHP.maxValue = fullHP; // присваиваем слайдеру хп максимальное хп
        droneHP.value = currentHP; // присваиваем слайдеру хп значение текущего хп
    }

    void Update()
    {
        if (Boss5HP.isHealingNeeded == true) //если Boss5HP.isHealingNeeded истина
            {
                // MoveTowards moves at most speed * deltaTime per frame and never overshoots the
                // target.
                transform.position = Vector2.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime); // перемещаем дрона в сторону цели (позиция цели получается из переменной target)
            }
        if (Boss5HP.isHealingNeeded == false) // если Boss5HP.isHealingNeeded ложь
            {
                transform.position = Vector2.MoveTowards(transform.position, droneStartPosition.transform.position, speed * Time.deltaTime); // перемещаем дрона в сторону цели (позиция цели получается из переменной droneStartPosition)
            }

        // The drone always faces the HealPoint, even while it flies back to its start point.
        Vector3 difference = target.transform.position - transform.position; // считаем вектор от дрона до точки назначения
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg; // считаем угол поворота в сторону точки назначения
        transform.rotation = Quaternion.Euler(0f, 0f, rotationZ); // поворачиваем дрона в сторону точки назначения
        // The offset is added in world space and is not rotated, so the canvas stays 0.6 units
        // straight above the drone whatever its angle.
        Vector3 newPosition = new Vector3(0f, 0.6f); // задаем смещение droneHPCanvas от объекта дрона в специальную переменную типа Vector3
        droneHPCanvas.transform.position = transform.position + newPosition; // передаем сумму переменных
    }

    private void OnTriggerEnter2D(Collider2D other) //срабатывает метод, когда объект попадает в поле коллайдера
    {
        if (other.CompareTag("Click")) //если объект, который попал на коллайдер имеет тег Click , то
        {
            // With fullHP 15, hits 1 to 14 each remove 1 HP (15 down to 1). The 15th hit, at 1 HP,
            // destroys the drone instead of showing 0.
            if(currentHP > 1) //если currentHP бельше единицы
            {
                currentHP--; //то отнимаем от currentHP единицу
                droneHP.value = currentHP; //передаем значение в droneHP
                BarUpdate(); //вызываем метод Barupdate или иначе обновляем цвет полоски хп
                Instantiate(damageEffect, transform.position, Quaternion.identity); //запускаем эффект об урона
                Instantiate(damageSound, transform.position, Quaternion.identity); //запускаем звук об урона
            }
            else // иначе, то есть если currentHP меньше или равно единице
            {
                isAlive = true; // устанавливаем значение переменной isAlive на true
                // Destroy takes effect at the end of the frame, so transform.position is still
                // readable for the effects below.
                Destroy(this.gameObject); // уничтожаем дрона
                Destroy(droneHPCanvas.gameObject); // уничтожаем droneHPCanvas
                Instantiate(destroyEffect, transform.position, Quaternion.identity); //запускаем эффект об уничтожении
                Instantiate(destroySound, transform.position, Quaternion.identity); //запускаем звук об уничтожении
            }
        }
        if (other.CompareTag("HealPoint")) // если дрон попадает в коллайдер на объекте с тегом HealPoint
        {
            // Fires once per entry into the HealPoint trigger, so each visit makes one
            // BossDamage(-5) call.
            boss5Hp.BossDamage(-5); // запускаем метод BossDamage() на объекте Boss5HP
            // isAlive follows the trip here: false after reaching the HealPoint, true again at the
            // StartPoint.
            isAlive = false; // устанавливаем значение переменной isAlive на false
        }
        if (other.CompareTag("StartPoint")) // если дрон попадает в коллайдер на объекте с тегом StartPoint
        {
            isAlive = true; // устанавливаем значение переменной isAlive на true
        }           
    }
    private void BarUpdate() //эта функция обновляет цвет полоски хп дрона
    {
        // Example: 6 of 15 HP gives 40, then 0.4 as the gradient position.
        float percentHP = (currentHP * 100) / fullHP; //формула для определения процента хп, все значения теперь состоят в формате 25% или 0,25
        float fractionHP = percentHP / 100; 
        fillImage.color = gradientColor.Evaluate(fractionHP); // получение цвета для доли fractionHP из переменной gradientColor и присваивание его полоске
        droneHPText.text = currentHP.ToString() + " / " + fullHP.ToString(); // обновление значения текста на объекте drone
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base health: a static hp from 0 to 10, shown in hpText. Damage blinks the sprite and fades in
/// smoke as hp drops.
/// </summary>
public class HeroStat : MonoBehaviour
{
    [HideInInspector] public Material matBlink; // переменная для хранения ссылки на объект, в типа материал
    [HideInInspector] public Material matDefault; // переменная для хранени ссылки на объект, в типа материал
    private SpriteRenderer spriteRend; // переменная для хранени ссылки на объект, в типа компонент SpriteRenderer
    public GameObject damageEffect; // переменная для указания объекта с эффектом получения урона
    public GameObject damageSound; // переменная для указания объекта со звуком получения урона
    public ParticleSystem baseSmoke; // переменная для указания объекта с системой частиц
    /// <summary>
    /// Static, so it is shared and read by PanelCreate for the win reward. Start resets it to 10.
    /// </summary>
    public static int hp; // переменная для хранения данных о хп
    public static bool isDamage; // переменная для хранения данных о том, получал ли пользователь урон или нет
    public Text hpText; // переменная для указания объекта с компонентом текст
    public GameObject HealEffect; // переменная для указания объекта с эффектом лечения
    public GameObject HealSound; // переменная для указания объекта со звуком лечения
    private GameObject challenge; // переменная для указания объекта с именем Challenge

    void Start()
    {
        spriteRend = GetComponent<SpriteRenderer>(); // устанавливаем дефолтное значение переменной spriteRend
        // Needs a material named RocketBlink in a Resources folder. If it is absent, matBlink is
        // null.
        matBlink = Resources.Load("RocketBlink", typeof(Material)) as Material; //загружаем ссылку на объект с типом Material в программу
        matDefault = spriteRend.material; //устанавливаем дефолтный материал
        hp = 10; // устанавливаем дефолтный 10 уровень хп
        hpText.text = hp.ToString(); //  конвертируем значение
        challenge = GameObject.Find("Challenge"); //ищем объект с именем Challenge
        baseSmoke.Stop(); //останавливаем дым от взрыва
    }

    public void Damage(int projectileHarm) // функция принимает урон projectileHarm
    {
        // Subtracts only while hp is above 0, then clamps. For example, hp 2 hit for 5 becomes -3
        // and is clamped to 0.
        if (hp > 0) //если хп больше нуля
        {
            hp -= projectileHarm; //то хп уменьшает значение projectileHarm
        }
        if (hp < 1) //иначе, если хп меньше единицы
        {
            hp = 0; //присваиваем хп значение 0
            // Challenge is looked up once in Start, by name, so it must be active then. When it
            // exists, the base falling turns into a challenge win instead of a loss.
            if (challenge) // если есть объект Challenge
            {
                Camera.main.GetComponent<PanelCreate>().WinCH(); //то запускаем панель победы победы в челлендже
            }
            else
            {
                WalLose(); // иначе запускаем панель поражения
            }
        }
        // Runs even when hp was already 0, so every hit still blinks, shakes the screen and spawns
        // effects.
        CommonProperties(); //запускаем метод CommonProperties, который отображает все сделанные изменения хп на экране
    }
    public void WalLose() 
    {
        Camera.main.GetComponent<PanelCreate>().Lose(); //Запускаем метод Lose, который выводит панель поражения
    }

    private void CommonProperties()
    {
        // Smoke alpha is 1 - hp/10: hp 10 gives 0, hp 3 gives 0.7, hp 0 gives 1.
        var baseDmg = hp / 10f; // устанавливаем значение baseDmg на основе переменной hp
        var pSysMain = baseSmoke.main; // устанавливаем переменную эффект от взрыва
        pSysMain.startColor = new Color(1f, 1f, 1f, 1f - baseDmg); //устанавливаем изменение значений цветов, альфа цвет
        baseSmoke.Play(); //запускаем эффект форса пушки
        hpText.text = hp.ToString(); // конвертируем значение в текст
        PostProcessing.BaseDamagePostEff(); // вызываем пост обработку(эффект кадрового дрожания)
        Instantiate(damageEffect, transform.position, Quaternion.identity); // вызываем эффект получения урона
        Instantiate(damageSound, transform.position, Quaternion.identity); // вызываем звук получения урона

        spriteRend.material = matBlink; // спрайту присваиваем эффект белой мигалки
        isDamage = true; // меняем значение переменной isDamage на true
        // Invoke counts scaled time, so at timeScale 0 the blink material stays until time
        // resumes.
        Invoke("ResetMaterial", 0.08f); // через 0,08 секунды сбрасывем эффект мигалки
    }
    private void ResetMaterial() // функция сброса эффекта мигалки на стандартный материал
    {
        spriteRend.material = matDefault; // устанавливаем спрайту стандартный материал
        isDamage = false; // устанавливаем значение переменной isDamage на false
    }
    public void Heal() // функция лечения
    {
        // Heals 5, capped at 10. For example, hp 7 becomes 12, then 10. Smoke stops only when the
        // sum goes past 10, so hp 5 reaches exactly 10 and the smoke keeps playing at alpha 0.
        if (hp < 10) // если хп меньше стандартного значения
        {
            hp += 5; // то прибавляем к хп 5
        }
        if (hp > 10) //если хп больше 10
        {
            hp = 10; // то присваиваем хп значение в 10
            baseSmoke.Stop(); // и останавливаем эффект форса пушки, так как не нужен больше
        }
        var baseDmg = hp / 10f; // устанавливаем значение baseDmg на основе переменной hp
        var pSysMain = baseSmoke.main; // устанавливаем переменную эффект от взрыва
        pSysMain.startColor = new Color(1f, 1f, 1f, 1f - baseDmg); //устанавливаем изменение значений цветов, альфа цвет
        Instantiate(HealEffect, hpText.transform.position, Quaternion.identity); //запускаем эффект исцеления
        Instantiate(HealSound, transform.position, Quaternion.identity); //запускаем звук исцеления
        hpText.text = hp.ToString(); //конвертируем значение хп в текст
    }
}

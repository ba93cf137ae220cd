/*
 * Keeps Boss 4's health, slider and "current / full" label matched. BossDamage subtracts the
 * damage and asks Boss4actions for hit feedback. Below 1 HP it sets health to 0 and calls
 * DestroyBoss.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss4HP : MonoBehaviour
{
    public Slider bossHP;
    public float fullHP;
    public float currentHP;
    public Text bossHPText;
    public Image fillImage;
    public Gradient gradientColor;
    private Boss4actions conditionInfo;
    private Enemy bossPowerUp;

    private void Start()
    {
        conditionInfo = GetComponent<Boss4actions>();
        bossPowerUp = GetComponent<Enemy>();
        fillImage.color = gradientColor.Evaluate(1f);
        currentHP = fullHP;
        bossHP.maxValue = fullHP;
        bossHP.value = currentHP;
    }

    public void BossDamage(int damage)
    {
        if (currentHP > 0)
        {
            currentHP -= damage;
            bossHP.value = currentHP;
            BarUpdate();
            conditionInfo.DamageBoss();
        }

        if (currentHP < 1)
        {
            currentHP = 0;
            bossHP.value = currentHP;
            BarUpdate();
            conditionInfo.DestroyBoss();
        }

        // Below a third of full HP, every hit, the killing hit included, multiplies Enemy.setTimer
        // by 0.95. Five such hits bring it to about 0.77 of its value.
        if (currentHP < (fullHP / 3))
        {
            bossPowerUp.setTimer *= 0.95f;
        }
    }
    
    private void BarUpdate()
    {
        // Works out to currentHP/fullHP, the point from 0 to 1 on the gradient.
        var fractionHP = currentHP * 100 / fullHP / 100;
        fillImage.color = gradientColor.Evaluate(fractionHP);
        bossHPText.text = "" + currentHP + " / " + fullHP;
    }
}

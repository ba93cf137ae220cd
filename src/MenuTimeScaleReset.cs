using UnityEngine;

public class MenuTimeScaleReset : MonoBehaviour //скрипт для сброса timeScale, задача - обезопасить меню от багов/ошибок/random variables
{
    void Start()
    {
        // Time.timeScale is global and persists across scene loads. PanelCreate leaves it at 0 or
        // 0.5.
        Time.timeScale = 1; //возвращаем нормальную скорость времени
    }
}

using UnityEngine;

public class PanelDelay : MonoBehaviour
{
	public float StartTime; // определение времени
	public float EndTime; // определение задержки
	public GameObject panel; // переменная с объектом панели

	private void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so StartTime counts scaled
		// seconds up to EndTime.
		StartTime += 1f * Time.deltaTime;
		if(StartTime >= EndTime)
        {
			panel.SetActive(true); // если время равно или больше чем задержка, то функция сработает и запустит панель
			Time.timeScale = 0f; // Поставит игру на паузу
		}		
	}
}

using UnityEngine;

/// <summary>
/// Moves between random entries of moveSpots and waits at each before choosing again. The same spot
/// can be chosen twice in a row.
/// </summary>
public class Patrol : MonoBehaviour
{
	public float speed; // Переменная для скорости объекта
	public Transform[] moveSpots; // Точки, между которыми перемещается бомбардир
	private int randomSpot; // Переменная для рандомизации нумерации места бомбардира
	private double waitTime; // переменная для отсчета ожидания на точке
	public double startWaitTime; // переменная для начального времени ожидания на точке

	void Start()
	{
		waitTime = startWaitTime;
		// Integer Random.Range excludes the upper bound, so the index is 0 to Length - 1. An empty
		// array makes Update throw.
		randomSpot = Random.Range(0, moveSpots.Length); // выбираем случайную точку патрулирования
	}

	// Update is called once per frame
	void Update()
	{
		// Atan2 with x = 0 gives +90° or -90° by the sign of the height difference (0 when level).
		// Divided by 12, that is a tilt of ±7.5°.
		float rotationZ = Mathf.Atan2((moveSpots[randomSpot].transform.position - transform.position).y, 0) * Mathf.Rad2Deg/12; // переменная для разворота
		transform.rotation = Quaternion.Euler(0f, 0f, rotationZ); // измененный поворот Кватернион
		transform.position = Vector2.MoveTowards(transform.position, moveSpots[randomSpot].position, speed * Time.deltaTime); // переменная для расчета местоположения
		if (Vector2.Distance(transform.position, moveSpots[randomSpot].position) < 0.2f)
		{
			if (waitTime <= 0) // если время ожидания на точке истекло
			{
				randomSpot = Random.Range(0, moveSpots.Length); // выбираем новую случайную точку
				waitTime = startWaitTime; // сбрасываем время ожидания
			}
			else
			{
				// Counts down 1.5 times faster than real time, so a startWaitTime of 3 lasts 2 s.
				waitTime -= Time.deltaTime * 1.5; // если нет, то уменьшаем время ожидания
			}
		}
	}
}

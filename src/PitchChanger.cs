using UnityEngine;

public class PitchChanger : MonoBehaviour
{
    private AudioSource sound; //переменная для указания компонента звука, у которого меняется pitch

    void Start()
    {
        sound = GetComponent<AudioSource>(); //получаем компонент AudioSource этого объекта
        // AudioSource pitch also scales playback speed, so each spawned copy sounds slightly
        // different.
        sound.pitch = Random.Range(0.7f, 1.3f); // присваиваем переменной рандомные значения по питчу от 0.7 до 1.3
    }
}

using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Sound on/off toggle, saved under "SoundEnabled", plus the mixer snapshots used for pause.
/// </summary>
public class MusicSound : MonoBehaviour
{
    public AudioMixerGroup Mixer; // переменная для ссылки на мастер звука
    public AudioMixerSnapshot pauseOn; // переменная для ссылки на снэпшот вкл звука
    public AudioMixerSnapshot pauseOff; // переменная для ссылки на снэпшот выкл звука
    public Toggle sound; // переменная для объекта тумблера
    private AudioSource sceneMusic; // переменная для объекта звука эмбиента сцены

    private void Start()
    {
        // Assigning isOn raises the toggle's onValueChanged when the value changes.
        sound.isOn = PlayerPrefs.GetInt("SoundEnabled", 1) == 1; // устанавливаем тумблер по сохраненному состоянию (по умолчанию ВКЛ)
        if (!PlayerPrefs.HasKey("SoundEnabled")) // если состояние еще не сохранено,
        {
            // enabled here is the component's own enabled property, true during Start, so the
            // first run saves sound as on.
            ToggleSound(enabled);  // применяем и сохраняем состояние звука
        }
        sceneMusic = GetComponent<AudioSource>(); // компонент данного объекта типа звука присваеваем объекту в переменную sceneMusic
    }

    public void ToggleSound(bool enabled) // функция тумблера
    {
        if (enabled) // если позиция бегунка тумблера ВКЛ/ТРУ/1  
        {
            // The mixer must expose parameters named SoundVolume and UIVolume. 0 dB leaves the
            // level unchanged; -80 dB is the mixer's floor.
            Mixer.audioMixer.SetFloat("SoundVolume", 0f); // то устанавливает во внутренней переменной значение на 0 dB, то есть общую громкость звука, озвучки и эмбиента сцены
            Mixer.audioMixer.SetFloat("UIVolume", 0f); // аналогия
        }
        else // иначе,
        {
            Mixer.audioMixer.SetFloat("SoundVolume", -80f); // том устанавливает во внутренней переменной значение на -80 dB, то есть отключая звук, озвучку и эмбиент сцены
            Mixer.audioMixer.SetFloat("UIVolume", -80f); // аналогия
        }
        // Start treats any stored value other than 1 as off.
        PlayerPrefs.SetInt("SoundEnabled", enabled ? 1 : 0); // сохраняем состояния тумблера, как 0 или 1, True или False
    }
    public void PauseON() // функция для снэпшота на включения слоя
    {
        pauseOn.TransitionTo(0.8f); // плавно за 0.8 секунды переключает звук на снэпшот для паузы
    }
    public void PauseOFF() // функция для снэпшота на выключения слоя
    {
        pauseOff.TransitionTo(0.8f); // плавно за 0.8 секунды переключает звук на снэпшот для обычной игры
    }
    public void PlaySceneMusic() // функция вызывает проигрывание звука/эмбиента сцены
    {
        sceneMusic.Play(); // звучание
    }
}

using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SceneAudioManager : MonoBehaviour
{
    [Header("Аудиомикшер")]
    public AudioMixer audioMixer;

    [Header("UI элементы")]
    public Slider volumeSlider;
    public Dropdown muteDropdown;

    private bool isMuted = false;
    private float lastVolumeBeforeMute = 0.5f; // запоминаем перед Mute

    void Start()
    {
        // Привязка слайдера на событие изменения значения
        if (volumeSlider != null)
        {
            // Adding the listener in code adds to any listeners set up in the Inspector rather
            // than replacing them.
            volumeSlider.onValueChanged.AddListener(SetVolumeFromSlider);
            // Applies the slider's starting value immediately, because onValueChanged does not
            // fire for the initial value.
            SetVolumeFromSlider(volumeSlider.value); // Сразу устанавливаем начальное
        }

        // Привязка дропдауна на событие изменения значения
        if (muteDropdown != null)
        {
            muteDropdown.onValueChanged.AddListener(SetMuteFromDropdown);
        }
    }

    /// <summary>
    /// Добавляется к слайдеру (On Value Changed) и
    /// также вызывается при старте для начального значения.
    /// </summary>
    public void SetVolumeFromSlider(float sliderValue)
    {
        // Slider moves made while muted are neither applied nor stored, so unmuting restores the
        // value from before the mute.
        if (isMuted) return; // Если выбран вариант "Mute", игнорируем слайдер

        // Громкость в логарифмическом виде: от -80 дБ до 0 дБ
        float volumeDb = Mathf.Log10(Mathf.Clamp(sliderValue, 0.0001f, 1f)) * 20;
        // The mixer must expose a parameter named exactly MasterVolume.
        audioMixer.SetFloat("MasterVolume", volumeDb);

        lastVolumeBeforeMute = sliderValue; // Запоминаем
    }

    /// <summary>
    /// Добавляется к дропдауну (On Value Changed).
    /// </summary>
    /// <param name="index">0 – "Sound", 1 – "Mute"</param>
    public void SetMuteFromDropdown(int index)
    {
        // Every index other than 1 is treated as sound on.
        if (index == 1) // "Mute"
        {
            audioMixer.SetFloat("MasterVolume", -80f);
            isMuted = true;
        }
        else // "Sound"
        {
            // The flag has to be cleared first, otherwise SetVolumeFromSlider returns early and
            // the volume stays at -80 dB.
            isMuted = false;
            // Восстанавливаем громкость из слайдера
            SetVolumeFromSlider(lastVolumeBeforeMute);
        }
    }
}

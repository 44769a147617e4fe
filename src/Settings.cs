/*
 * Applies saved audio preferences to the mixer, with Music and SFX defaulting to on (1) and any
 * other stored value muting that group at -80. Music plays at -8 and effects at 0. UpdateSettings
 * can be rerun through the static instance after preferences change.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Settings : MonoBehaviour
{
    public static Settings instance;
    public AudioMixer audioMixer;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        UpdateSettings();
    }

    public void UpdateSettings()
    {
        // Music
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            audioMixer.SetFloat("Music Volume", -8);
        }
        else
        {
            audioMixer.SetFloat("Music Volume", -80);
        }

        // SFX
        if (PlayerPrefs.GetInt("SFX", 1) == 1)
        {
            audioMixer.SetFloat("SFX Volume", 0);
        }
        else
        {
            audioMixer.SetFloat("SFX Volume", -80);
        }
    }
}

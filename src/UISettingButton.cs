/*
 * Shows and flips an on/off PlayerPrefs setting named by settingName, where 1 means on and a
 * missing key reads as on. ChangeState writes the new value, then redraws and has Settings reapply
 * it.
 */
using UnityEngine;

public class UISettingButton : MonoBehaviour
{
    [SerializeField]
    private string settingName;
    [SerializeField]
    private GameObject on;
    [SerializeField]
    private GameObject off;

    private void Start()
    {
        UpdateUI();
    }

    private void UpdateUI()
    {
        if(PlayerPrefs.GetInt(settingName, 1) == 1)
        {
            off.SetActive(false);
            on.SetActive(true);
        }
        else
        {
            on.SetActive(false);
            off.SetActive(true);
        }
    }

    public void ChangeState()
    {
        if (PlayerPrefs.GetInt(settingName, 1) == 1)
        {
            PlayerPrefs.SetInt(settingName, 0);
        }
        else
        {
            PlayerPrefs.SetInt(settingName, 1);
        }

        UpdateUI();
        Settings.instance.UpdateSettings();
    }

}

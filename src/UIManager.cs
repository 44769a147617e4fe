/*
 * Holds the in-level panels and star display, reached through the static instance set in Awake.
 * UpdateStars is a coroutine that reveals the earned stars one by one. LockModeOfVideo offers the
 * first extra mode that is still locked and remembers it in ModeLock. OnFreeModeButtonClick
 * requests an ad on two channels, and OnFreeModeButtonClickHandle unlocks the remembered mode,
 * adds 5 strength and closes the offer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{

    public static UIManager instance;

	public GameObject[] stars;

    [Header("UI Panels")]
	public GameObject winPanel;
	public GameObject lostPanel;
    public GameObject HUDPanel;

    //tast模式 完成 新增UI
    public GameObject TaskNextPanel;
    public Text taskNextLevelText;

    public Text winText;

    public GameObject NewModeLock;
    public Image NewModeImg;
    public Sprite[] NewModeBgs;

    public GameObject AddStrengthPanel;

    /// <summary>
    /// 0 means no offer is open; 1 to 4 select GoodPeople, Grenade, AvoidPlayer or Task, in the
    /// same order as NewModeBgs.
    /// </summary>
    int ModeLock = 0;
    private void Awake()
	{
		instance = this;
	}

	public IEnumerator UpdateStars(int activeStars)
	{
		// Must be run with StartCoroutine; e.g. 3 stars appear at 0.5, 0.8 and 1.1 seconds.
		yield return new WaitForSeconds(0.5f);

		for(int i = 0; i < activeStars; ++i)
		{
			stars[i].SetActive(true);
			yield return new WaitForSeconds(0.3f);
		}
	}

    public void LockModeOfVideo()
    {
        NewModeLock.SetActive(true);
        // Only the first locked mode in this order is offered.
        if (SC_Global.lockGoodPeople == "0")
        {
            NewModeImg.sprite = NewModeBgs[0];
            ModeLock = 1;
        }

        else if (SC_Global.lockGrenade == "0")
        {
            NewModeImg.sprite = NewModeBgs[1];
            ModeLock = 2;
        }

        else if (SC_Global.lockAvoidPlayer == "0")
        {
            NewModeImg.sprite = NewModeBgs[2];
            ModeLock = 3;
        }

        else if (SC_Global.lockTask == "0")
        {
            NewModeImg.sprite = NewModeBgs[3];
            ModeLock = 4;
        }
    }

    public void OnFreeModeButtonClick()
    {
        if(SDKManager.GetInstance().channel == "OPPO")
        {
            SDKManager.GetInstance().videoState = "1";
            SDKManager.GetInstance().AdShowRequest_Unity(5, 22222);
        }
        else if (SDKManager.GetInstance().channel == "TOUTIAO")
        {
            SDKManager.GetInstance().videoState = "1";
            SDKManager.GetInstance().AdShowRequest_Unity(5, 22222);
        }
    }
    public void OnFreeModeButtonClickHandle()
    {
        switch (ModeLock)
        {
            case 1:
                SC_Global.lockGoodPeople = "1";
                SC_Global.strengthCurrent += 5;
                break;
            case 2:
                SC_Global.lockGrenade = "1";
                SC_Global.strengthCurrent += 5;
                break;
            case 3:
                SC_Global.lockAvoidPlayer = "1";
                SC_Global.strengthCurrent += 5;
                break;
            case 4:
                SC_Global.lockTask = "1";
                SC_Global.strengthCurrent += 5;
                break;
            default:
                break;
        }
        // Resetting ModeLock means a repeated call grants nothing until LockModeOfVideo runs
        // again.
        ModeLock = 0;
        NewModeLock.SetActive(false);
    }

    public void ShowUI()
    {
        AddStrengthPanel.SetActive(true);
    }
}

/*
 * Drives the main menu. It opens the chapter panel for a mode and records that mode in
 * SC_Global.gameModel, which LevelButton and UIBulletBar read later. Awake stores this object as
 * the static instance and refreshes the strength HUD, and Start hides the lock cover over each
 * extra mode that has been unlocked. ShowUI opens the add-strength panel that
 * LevelButton.PlayLevel asks for when strength has run out, and two buttons show a toast instead
 * of opening a screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenuManager : MonoBehaviour
{
    private static UIMenuManager instance;
    public GameObject menuPanel;
    public GameObject normalChaptersPanel;
    public GameObject goodPeopleChaptersPanel;
    public GameObject grenadeChaptersPanel;
    public GameObject avoidPlayerChaptersPanel;
    public GameObject taskChaptersPanel;

    public GameObject AddStrengthPanel;

    public GameObject[] modeBlocks;

    private UIMenuManager()
    {

    }

    public static UIMenuManager GetInstance()
    {
        if (instance == null)
        {
            instance = new UIMenuManager();
        }
        return instance;
    }

    private void Awake()
    {
        instance = this;
        // Binds StrengthManager to this scene's HUD objects, since the ones found in an earlier
        // menu load were destroyed with that scene.
        StrengthManager.GetInstance().InitStrengthInfo();
    }

    private void Start()
    {
        // modeBlocks follows the order of the lock flags: 0 GoodPeople, 1 Grenade, 2 AvoidPlayer,
        // 3 Task; any flag value other than "1" keeps the block shown.
        if (SC_Global.lockGoodPeople == "1")
        {
            modeBlocks[0].SetActive(false);
        }
        else
        {
            modeBlocks[0].SetActive(true);
        }

        if (SC_Global.lockGrenade == "1")
        {
            modeBlocks[1].SetActive(false);
        }
        else
        {
            modeBlocks[1].SetActive(true);
        }

        if (SC_Global.lockAvoidPlayer == "1")
        {
            modeBlocks[2].SetActive(false);
        }
        else
        {
            modeBlocks[2].SetActive(true);
        }

        if (SC_Global.lockTask == "1")
        {
            modeBlocks[3].SetActive(false);
        }
        else
        {
            modeBlocks[3].SetActive(true);
        }
    }
    public void OpenChapters()
    {
        SC_Global.gameModel = SC_Global.GameModel.Normal;
        menuPanel.SetActive(false);
        normalChaptersPanel.SetActive(true);
    }

    public void OpenGoodPeopleChapters()
    {
        SC_Global.gameModel = SC_Global.GameModel.GoodPeople;
        menuPanel.SetActive(false);
        goodPeopleChaptersPanel.SetActive(true);
    }

    public void OpenGrenadeChapters()
    {
        SC_Global.gameModel = SC_Global.GameModel.Grenade;
        menuPanel.SetActive(false);
        grenadeChaptersPanel.SetActive(true);
    }

    public void OpenAvoidPlayerChapters()
    {
        SC_Global.gameModel = SC_Global.GameModel.AvoidPlayer;
        menuPanel.SetActive(false);
        avoidPlayerChaptersPanel.SetActive(true);
    }

    public void OpenTaskChapters()
    {
        SC_Global.gameModel = SC_Global.GameModel.Task;
        menuPanel.SetActive(false);
        taskChaptersPanel.SetActive(true);
    }

    public void OpenMenu(GameObject closeObj)
    {
        // Going back to the menu resets the mode to Normal, so level buttons load Normal scenes
        // unless another Open call follows.
        SC_Global.gameModel = SC_Global.GameModel.Normal;
        closeObj.SetActive(false);
        menuPanel.SetActive(true);
    }

    public void ShowUI()
    {
        AddStrengthPanel.SetActive(true);
    }

    public void OnSkinButtonClick()
    {
        SDKManager.GetInstance().ShowToast("暂未开放");
    }

    public void OnDayButtonClick()
    {
        SDKManager.GetInstance().ShowToast("暂未开放");
    }
}

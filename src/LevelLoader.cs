/*
 * Scene navigation for UI buttons: reload the current level, continue to the next one, open a
 * build index, or resume the furthest Normal level. Normal levels are loaded by build index equal
 * to levelID. Other modes load by name: the mode prefix followed by levelID. Apart from Reload and
 * index 0, every load needs strength above 0; otherwise a strength UI is shown instead. The level
 * methods read GameManager.instance, so they need a GameManager in the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{

    /// <summary>
    /// Highest level number per mode. LoadeNext shows a toast instead of loading past it.
    /// </summary>
    int normalLevelNum = 120;
    int goodPeopleLevelNum = 30;
    int grenadeLevelNum = 30;
    int avoidPlayerLevelNum = 30;
    int taskLevelNum = 30;
    /// <summary>
    /// 重新加载当前关卡
    /// </summary>
    public void Reload()
    {
        // Unlike FinishReload, this path never checks strength.
        if (SC_Global.gameModel == SC_Global.GameModel.Normal)
        {
            SceneManager.LoadScene(GameManager.instance.levelID);
        }
        else if (SC_Global.gameModel == SC_Global.GameModel.GoodPeople)
        {
            SceneManager.LoadScene("GoodPeople" + GameManager.instance.levelID);
        }
        else if (SC_Global.gameModel == SC_Global.GameModel.Grenade)
        {
            SceneManager.LoadScene("Grenade" + GameManager.instance.levelID);
        }
        else if (SC_Global.gameModel == SC_Global.GameModel.AvoidPlayer)
        {
            SceneManager.LoadScene("AvoidPlayer" + GameManager.instance.levelID);
        }
        else if (SC_Global.gameModel == SC_Global.GameModel.Task)
        {
            // A Task retry restarts at stage 1 and loads the base "Task{levelID}" scene, not a
            // "-n" stage scene.
            SC_Global.taskLevel = 1;
            SceneManager.LoadScene("Task" + GameManager.instance.levelID);
        }
    }

    //鸣枪结束后加载当前关卡
    public void FinishReload()
    {
        // Same scene choice as Reload, but gated on strength.
        if (SC_Global.strengthCurrent > 0)
        {
            if (SC_Global.gameModel == SC_Global.GameModel.Normal)
            {
                SceneManager.LoadScene(GameManager.instance.levelID);
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.GoodPeople)
            {
                SceneManager.LoadScene("GoodPeople" + GameManager.instance.levelID);
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.Grenade)
            {
                SceneManager.LoadScene("Grenade" + GameManager.instance.levelID);
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.AvoidPlayer)
            {
                SceneManager.LoadScene("AvoidPlayer" + GameManager.instance.levelID);
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.Task)
            {
                SC_Global.taskLevel = 1;
                SceneManager.LoadScene("Task" + GameManager.instance.levelID);
            }
        }
        else
        {
            UIManager.instance.ShowUI();
        }
    }


    //加载下一关卡
    public void LoadeNext()
    {
        
        if (SC_Global.strengthCurrent > 0)
        {
            if (SC_Global.gameModel == SC_Global.GameModel.Normal)
            {
                if (GameManager.instance.levelID == normalLevelNum)
                {
                    SDKManager.GetInstance().ShowToast("已通关");
                }
                else
                {
                    // Normal level N lives at build index N, so finishing level 7 loads index 8.
                    SceneManager.LoadScene(GameManager.instance.levelID + 1);//内部的关卡数从1开始
                }
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.GoodPeople)
            {
                if (GameManager.instance.levelID == goodPeopleLevelNum)
                {
                    SDKManager.GetInstance().ShowToast("已通关");
                }
                else
                {
                    SceneManager.LoadScene("GoodPeople" + (GameManager.instance.levelID + 1));
                }
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.Grenade)
            {
                if (GameManager.instance.levelID == grenadeLevelNum)
                {
                    SDKManager.GetInstance().ShowToast("已通关");
                }
                else
                {
                    SceneManager.LoadScene("Grenade" + (GameManager.instance.levelID + 1));
                }
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.AvoidPlayer)
            {
                if (GameManager.instance.levelID == avoidPlayerLevelNum)
                {
                    SDKManager.GetInstance().ShowToast("已通关");
                }
                else
                {
                    SceneManager.LoadScene("AvoidPlayer" + (GameManager.instance.levelID + 1));
                }
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.Task)
            {
                // The stage counter is reset before the last-level check, so it returns to 1 even
                // when nothing is loaded.
                SC_Global.taskLevel = 1;
                if (GameManager.instance.levelID == taskLevelNum)
                {
                    SDKManager.GetInstance().ShowToast("已通关");
                }
                else
                {
                    SceneManager.LoadScene("Task" + (GameManager.instance.levelID + 1));
                }
            }
        }
        else
        {
            UIManager.instance.ShowUI();
        }
    }

    public void LoadScene(int index)
    {
        // Index 0 loads even with no strength left; any other index needs strength above 0.
        if (SC_Global.strengthCurrent > 0|| index==0)
        {
            SceneManager.LoadScene(index);
        }
        else
        {
            UIManager.instance.ShowUI();
        }
    }

    /// <summary>
    /// 加载上次挑战的关卡
    /// </summary>
    public void OpenLast()
    {

        if (SC_Global.strengthCurrent>0)
        {
            // Loads the stored furthest Normal level, or 1 if none, as a build index.
            // SC_Global.gameModel is left unchanged.
            SceneManager.LoadScene(PlayerPrefs.GetInt("Last Level",1));
        }
        else
        {
            // This path uses UIMenuManager, whereas the other blocked loads in this class use
            // UIManager.
            UIMenuManager.GetInstance().ShowUI();
        }
        
    }
}

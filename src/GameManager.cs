/*
 * Runs one level's outcome. At Start it counts enemies and good people and makes sure a
 * PlayerPrefs score entry exists for the current mode. Kill reports from other scripts then arrive
 * through instance, and the mode in SC_Global.gameModel decides whether the level is won or lost.
 * On a win it shows the win UI, spends one strength point and saves the best star score. In Normal
 * mode it also unlocks other modes at milestone levels. In GoodPeople and AvoidPlayer mode the win
 * waits 2 seconds, so a death reported in that window cancels it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no check, so it always refers to the GameManager that woke most
    /// recently.
    /// </summary>
    public static GameManager instance;

    public int dificulty = 1;
    [HideInInspector]
    public int enemieCount;
    [HideInInspector]
    public int goodPeopleCount;
    public int levelID = 1;

    /// <summary>
    /// Drives the win text, the star animation and the saved best score in PlayerWon. It stays 3
    /// unless other code changes it.
    /// </summary>
    [HideInInspector]
    public int stars = 3;

    /// <summary>
    /// Set by GoodPeopleKilled and PlayerKilled. The delayed win coroutines read it and reset it.
    /// </summary>
    private bool isGoodPeopleDie = false;
    private bool isPlayerDie = false;

    void Awake() 
    {
        instance = this;
    }

    void Start(){
        // Counted once here. EnemyKilled counts down from this total, so a scene with no enemies
        // wins only after some call to EnemyKilled.
        enemieCount = FindObjectsOfType<EnableRagdollByHit>().Length;
        goodPeopleCount = FindObjectsOfType<GoodPeopleByHit>().Length;

        if (SC_Global.gameModel == SC_Global.GameModel.Normal)
        {
            // -1 marks a level never played; it gets a 0-star entry on first entry.
            if(PlayerPrefs.GetInt("Level " + levelID, -1)==-1)
            {
                PlayerPrefs.SetInt("Level " + levelID, 0);
            }
            // Only ever raised, so replaying an earlier level keeps the furthest level reached.
            // OpenLast loads this value as a build index.
            if(PlayerPrefs.GetInt("Last Level", 1)<levelID)
            {
                PlayerPrefs.SetInt("Last Level", levelID);//记录通关关卡进度
            }
        }
        else if(SC_Global.gameModel== SC_Global.GameModel.GoodPeople)
        {
            if (PlayerPrefs.GetInt("GoodPeopleLevel " + levelID, -1) == -1)
            {
                PlayerPrefs.SetInt("GoodPeopleLevel " + levelID, 0);
            }
        }
        else if (SC_Global.gameModel == SC_Global.GameModel.Grenade)
        {
            if (PlayerPrefs.GetInt("GrenadeLevel " + levelID, -1) == -1)
            {
                PlayerPrefs.SetInt("GrenadeLevel " + levelID, 0);
            }
        }
        else if (SC_Global.gameModel == SC_Global.GameModel.AvoidPlayer)
        {
            if (PlayerPrefs.GetInt("AvoidPlayerLevel " + levelID, -1) == -1)
            {
                PlayerPrefs.SetInt("AvoidPlayerLevel " + levelID, 0);
            }
        }
        else if (SC_Global.gameModel == SC_Global.GameModel.Task)
        {
            if (PlayerPrefs.GetInt("TaskLevel " + levelID, -1) == -1)
            {
                PlayerPrefs.SetInt("TaskLevel " + levelID, 0);
            }
        }
    }

    public void EnemyKilled(){
        enemieCount--;
        // Every call that leaves the count at or below zero runs the mode's win path.
        if(enemieCount<=0){

            if(SC_Global.gameModel == SC_Global.GameModel.Normal||SC_Global.gameModel == SC_Global.GameModel.Grenade)
            {
                PlayerWon();
            }
            else if(SC_Global.gameModel == SC_Global.GameModel.GoodPeople)
            {
                StartCoroutine(isGoodPeopleWin());
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.AvoidPlayer)
            {
                StartCoroutine(isPlayerWin());
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.Task)
            {
                // Task levels chain five stages. Finishing stage 5 wins the level and resets the
                // stage to 1. Earlier stages show the next-stage panel and advance taskLevel
                // instead. Example: clearing stage 2 shows "2/5" and sets taskLevel to 3, which
                // TaskNextButtonOnClick then loads.
                if (SC_Global.taskLevel == 5)
                {
                    SC_Global.taskLevel = 1;
                    PlayerWon();
                }
                else
                {
                    UIManager.instance.TaskNextPanel.SetActive(true);
                    UIManager.instance.taskNextLevelText.text = SC_Global.taskLevel + "/" + 5;//按钮显示的是挑战成功后的状态，因此不+1
                    SC_Global.taskLevel = SC_Global.taskLevel + 1;
                }

            }
        }
    }

    IEnumerator isGoodPeopleWin()
    {
        yield return new WaitForSeconds(2);
        // Wins only if at least one good person is still counted and none died during the wait.
        // Otherwise the flag is cleared; the loss panel is already showing.
        if(goodPeopleCount > 0 && !isGoodPeopleDie)
        {
            PlayerWon();
        }
        else
        {
            isGoodPeopleDie = false;
        }
    }

    public void GoodPeopleKilled()
    {
        goodPeopleCount--;
        // The loss panel appears at once. If the last enemy fell within the previous 2 seconds,
        // the pending isGoodPeopleWin sees this flag and does not call PlayerWon.
        isGoodPeopleDie = true;
        PlayerLost();
    }

     IEnumerator isPlayerWin()
    {
        yield return new WaitForSeconds(2);
        if (!isPlayerDie)
        {
            PlayerWon();
        }
        else
        {
            isPlayerDie = false;
        }
    }

    public void PlayerKilled()
    {
        // Same pattern as GoodPeopleKilled: the loss shows immediately and a pending isPlayerWin
        // is cancelled.
        isPlayerDie = true;
        PlayerLost();
    }

    public void TaskNextButtonOnClick()
    {
        // Example: levelID 4 with taskLevel 3 loads the scene "Task4-3".
        string taskName = "Task" + levelID + "-" + (SC_Global.taskLevel);
        SceneManager.LoadScene(taskName);
    }

    public void PlayerLost(){
        UIManager.instance.lostPanel.SetActive(true);
    }


    public void PlayerWon(){

        // Asks the SDK to show an ad before the win screen, but only on these two channel names.
        // Other channels show none.
        if (SDKManager.GetInstance().channel== "OPPO")
        {
            SDKManager.GetInstance().AdShowRequest_Unity(3, 10001);//开屏广告
        }
        else if(SDKManager.GetInstance().channel == "TOUTIAO")
        {
            SDKManager.GetInstance().currentAdsType = 1;
            SDKManager.GetInstance().AdShowRequest_Unity(7, 11111);//开屏广告
        }

        // Each win costs one strength point, and the count never drops below zero. LevelLoader
        // blocks most scene loads once strength is 0.
        if(SC_Global.strengthCurrent>0)
        { SC_Global.strengthCurrent--; }
        

        string winText = "";
        

         // Any star value other than 1 to 3 falls through to the last text.
         if(stars == 3){
            winText = "完美通关";
        }
        else if(stars == 2){
            winText = "恭喜通关";
        }
        else if(stars == 1){
            winText = "通过关卡";
        }
        else{
            winText = "完成关卡";
        }

        UIManager.instance.winText.text = winText;
        UIManager.instance.winPanel.SetActive(true);
        UIManager.instance.lostPanel.SetActive(false);
        UIManager.instance.HUDPanel.SetActive(false);

        // Runs on UIManager, so the animation is not tied to this component.
        UIManager.instance.StartCoroutine(UIManager.instance.UpdateStars(stars));//星星动画
        

        if (SC_Global.gameModel == SC_Global.GameModel.Normal)
        {

            // Keeps the best result: a replay with fewer stars never overwrites a higher stored
            // score.
            if (PlayerPrefs.GetInt("Level " + levelID, 0) < stars)
            {
                PlayerPrefs.SetInt("Level " + levelID, stars);//保护器历史关卡成绩不能被打的更差
            }

            
            // Normal milestones alternate. At 15, 45, 75 and 105 isVideoLock becomes 0, so the
            // check below shows the video-unlock prompt. At 30, 60, 90 and 120 a mode is unlocked
            // and isVideoLock is set to 1, so no prompt appears.
            if(levelID ==15)
            {
                Debug.Log("第15关 模式激励打开");
                SC_Global.isVideoLock = 0;
            }
            else if(levelID == 30)
            {
                Debug.Log("第30关 第一个模式解锁");
                SC_Global.lockGoodPeople = "1";
                SC_Global.isVideoLock = 1;
            }
            else if(levelID == 45)
            {
                Debug.Log("第45关 模式激励打开");
                SC_Global.isVideoLock = 0;
            }
            else if(levelID == 60)
            {
                Debug.Log("第60关 第2个模式解锁");
                SC_Global.lockGrenade = "1";
                SC_Global.isVideoLock = 1;
            }
            else if (levelID == 75)
            {
                Debug.Log("第75关 模式激励打开");
                SC_Global.isVideoLock = 0;
            }
            else if(levelID == 90)
            {
                Debug.Log("第90关 第3个模式解锁");
                SC_Global.lockAvoidPlayer = "1";
                SC_Global.isVideoLock = 1;
            }
            else if (levelID == 105)
            {
                Debug.Log("第105关 模式激励打开");
                SC_Global.isVideoLock = 0;
            }
            else if (levelID == 120)
            {
                Debug.Log("第120关 第4个模式解锁");
                SC_Global.lockTask = "1";
                SC_Global.isVideoLock = 1;
            }

            // isVideoLock is reset to 1 right away, so each milestone shows the prompt once per
            // win there.
            if (SC_Global.isVideoLock == 0)
            {
                Debug.Log("需要提示 激励解锁新模式");
                UIManager.instance.LockModeOfVideo();
                SC_Global.isVideoLock = 1;
            }
            else
            {
                Debug.Log("不不不不不不需要提示");
            }
        }
        else if (SC_Global.gameModel == SC_Global.GameModel.GoodPeople)
        {
            if (PlayerPrefs.GetInt("GoodPeopleLevel " + levelID, 0) < stars)
            {
                PlayerPrefs.SetInt("GoodPeopleLevel " + levelID, stars);
            }
        }
        else if (SC_Global.gameModel == SC_Global.GameModel.Grenade)
        {
            if (PlayerPrefs.GetInt("GrenadeLevel " + levelID, 0) < stars)
            {
                PlayerPrefs.SetInt("GrenadeLevel " + levelID, stars);
            }
        }
        else if (SC_Global.gameModel == SC_Global.GameModel.AvoidPlayer)
        {
            if (PlayerPrefs.GetInt("AvoidPlayerLevel " + levelID, 0) < stars)
            {
                PlayerPrefs.SetInt("AvoidPlayerLevel " + levelID, stars);
            }
        }
        else if (SC_Global.gameModel == SC_Global.GameModel.Task)
        {
            if (PlayerPrefs.GetInt("TaskLevel " + levelID, 0) < stars)
            {
                PlayerPrefs.SetInt("TaskLevel " + levelID, stars);
            }
        }

    }

    public void ShowAddAndSkipLevel()
    {
        // Rewarded video that lets the player skip the level: a completed view counts as a win
        // with the current stars.
        Advertisements.Instance.ShowRewardedVideo(CompleteMethod);
    }




    private void CompleteMethod(bool completed, string advertiser)
    {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed);

        // Closing the video before completion changes nothing.
        if (completed)
        {
            PlayerWon();

        }
    }
}

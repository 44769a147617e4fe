/*
 * Keeps a stamina value in SC_Global.strengthCurrent that refills one point every RecoverMinute
 * minutes, up to SC_Global.StrengthAll, and shows it on the main menu as a count, a fill bar and
 * an mm:ss countdown. One persistent instance survives scene loads. While isRecoverStrength is
 * set, Update counts RecoverTime down each frame and adds a point when it reaches zero. Time spent
 * away is covered by saving the clock and the remaining countdown on pause or destroy, then on
 * resume turning the elapsed minutes into points and a new countdown. Start also clears
 * SC_Global.isVideoLock when a mode is still locked but a given Normal level has a save entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class StrengthManager : MonoBehaviour
{
    private static StrengthManager instance;
    public Image strengthFG;
    public Text strengthNum;
    public Text strengthTime;

    bool isRecoverStrength = false;//是否在恢复体力
    /// <summary>
    /// 15*60*1-1 = 899 seconds, the same value as the RecoverMinute * 60 - 1 reset used in Update.
    /// </summary>
    float RecoverTime = 15*60*1-1;//回复一次的时间
    int RecoverMinute = 15;//每回复体力一次需要多少分钟

    private  StrengthManager()
    {

    }

    public  static StrengthManager GetInstance()
    {
        if(instance == null)
        {
            instance = new StrengthManager();
        }
        return instance;
    }

    private void Awake()
    {
        // A second copy created when a scene loads again is destroyed, so the first one and its
        // running countdown are kept.
        if (instance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
    }
    void Start()
    {
        InitModeLock();
        InitStrengthInfo();
    }

    /// <summary>
    /// Each check pairs a mode's lock flag with whether that Normal level has a saved star entry,
    /// and any match sets isVideoLock to 0; nothing here sets it to another value.
    /// </summary>
    public void InitModeLock()
    {
        if(SC_Global.lockGoodPeople == "0" && PlayerPrefs.GetInt("Level 15", -1) != -1)
        {
            Debug.Log("去过第15关 但是没有到第30关");
            //无ForceAD
            SC_Global.isVideoLock = 0;
        }

        if (SC_Global.lockGrenade == "0" && PlayerPrefs.GetInt("Level 45", -1) != -1)
        {
            Debug.Log("去过第45关 但是没有到第60关");
            //无ForceAD
            SC_Global.isVideoLock = 0;
        }

        if (SC_Global.lockAvoidPlayer == "0" && PlayerPrefs.GetInt("Level 75", -1) != -1)
        {
            Debug.Log("去过第75关 但是没有到第90关");
            //无ForceAD
            SC_Global.isVideoLock = 0;
        }

        if (SC_Global.lockTask == "0" && PlayerPrefs.GetInt("Level 105", -1) != -1)
        {
            Debug.Log("去过第105关 但是没有到第120关");
            //无ForceAD
            SC_Global.isVideoLock = 0;
        }
    }

    public void InitStrengthInfo()
    {
        // Looks up the HUD objects by name, so it only works while the main menu scene is loaded;
        // UIMenuManager.Awake calls it on each menu load.
        strengthFG = GameObject.Find("StrengthFG").GetComponent<Image>();
        strengthNum = GameObject.Find("StrengthNum").GetComponent<Text>();
        strengthTime = GameObject.Find("StrengthTime").GetComponent<Text>();
        UpdateStrengthInfo();
    }

    void UpdateStrengthInfo()
    {
        strengthNum.text = SC_Global.strengthCurrent + "/" + SC_Global.StrengthAll;
        // Multiplying by 1f forces float division; e.g. 7 of 20 gives a fill of 0.35 instead of
        // the integer result 0.
        strengthFG.fillAmount = (SC_Global.strengthCurrent * 1f) / (SC_Global.StrengthAll * 1f);

        // The countdown runs only below StrengthAll.
        if (SC_Global.strengthCurrent < SC_Global.StrengthAll)
        {
            isRecoverStrength = true;
            strengthTime.enabled = true;
        }

        else
        {
            isRecoverStrength = false;
            strengthTime.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isRecoverStrength)
        {
            RecoverTime -= Time.deltaTime;
            // Outside the main menu the HUD is not touched; the else branch only adds the point
            // and restarts the countdown itself while strength is still below StrengthAll.
            if(SceneManager.GetActiveScene().name == TagDefinition.MainmenuTag)
            {
                // Unity's == treats a destroyed component as null, which is the case once the
                // scene that held the old Text is gone.
                if(strengthTime == null)
                {
                    InitStrengthInfo();
                }
                // Seconds below 10 need a leading zero, e.g. 125.3 s shows "2:05".
                if(RecoverTime % 60f < 10f)
                strengthTime.text = Mathf.Floor(RecoverTime / 60f) + ":0" + Mathf.Floor(RecoverTime % 60f).ToString("0");
                else
                    strengthTime.text = Mathf.Floor(RecoverTime / 60f) + ":" + Mathf.Floor(RecoverTime % 60f).ToString("0");

                // The timer stops after each point. UpdateStrengthInfo restarts it while strength
                // is still below StrengthAll.
                if (RecoverTime <= 0)
                {
                    isRecoverStrength = false;
                    RecoverTime = RecoverMinute * 60 - 1;
                    if (SC_Global.strengthCurrent < SC_Global.StrengthAll)
                    {
                        SC_Global.strengthCurrent += 1;
                    }
                    UpdateStrengthInfo();
                }
            }
            else
            {
                if(RecoverTime <= 0)
                {
                    isRecoverStrength = false;
                    RecoverTime = RecoverMinute * 60 - 1;
                    if (SC_Global.strengthCurrent < SC_Global.StrengthAll)
                    {
                        SC_Global.strengthCurrent += 1;
                    }
                    if (SC_Global.strengthCurrent < SC_Global.StrengthAll)
                    {
                        isRecoverStrength = true;
                    }
                    else
                    {
                        isRecoverStrength = false;
                        
                    }
                }
            }
        }
    }

    private void OnDestroy()
    {
        Debug.Log("exit");
        SetLastTimeInGame();
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log(pauseStatus);
        if (pauseStatus)
        {
            SetLastTimeInGame();
        }
        else
        {
            CheckEnergyGot();
        }
    }

    /// <summary>
    /// At full strength no countdown runs, so nothing is saved.
    /// </summary>
    void SetLastTimeInGame()
    {
        if (SC_Global.strengthCurrent >= SC_Global.StrengthAll)
        {
            return;
        }

        // Stored as local time in a fixed pattern that ParseExact in CheckEnergyGot reads back
        // with the same pattern.
        string lastTimeStr = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        PlayerPrefs.SetString("lastTimeInGame", lastTimeStr);
        // Convert.ToInt32 rounds the float countdown to the nearest whole second.
        PlayerPrefs.SetInt("lastTimeRemainingEnergy", System.Convert.ToInt32(RecoverTime));
        
    }

    public void CheckEnergyGot()
    {
        if (SC_Global.strengthCurrent >= SC_Global.StrengthAll)
        {
            return;
        }
        string lastTimeStr = PlayerPrefs.GetString("lastTimeInGame", "");
        if (lastTimeStr == "")
        {
            // With no saved timestamp, strength is set straight to 20 and no countdown is rebuilt.
            SC_Global.strengthCurrent = 20;
            return;
        }

        int lastTimeRemainingEnergy = PlayerPrefs.GetInt("lastTimeRemainingEnergy", 0); //上次时距离下次增加一点的剩余时间

        System.DateTime lastTime = System.DateTime.ParseExact(lastTimeStr, "yyyy-MM-dd HH:mm:ss", null);
        // The cast drops fractions of a second; if the clock now reads earlier than the saved
        // time, the value is negative, totalMinute is not above 0, and no whole points are added.
        int totalSeconds = (int)((System.DateTime.Now - lastTime).TotalSeconds);
        int totalMinute = totalSeconds / 60;
        int seconds = totalSeconds % 60;

        int remainingMin = 0;
        int willAddNum = 0;
        if (totalMinute > 0)
        {
            // E.g. 40 min 20 s away with RecoverMinute 15: willAddNum = 2, remainingMin = 10,
            // seconds = 20.
            willAddNum = totalMinute / RecoverMinute;
            remainingMin = totalMinute % RecoverMinute;
        }

        SC_Global.strengthCurrent += willAddNum;
        if (SC_Global.strengthCurrent > SC_Global.StrengthAll)
        {
            SC_Global.strengthCurrent = SC_Global.StrengthAll;
        }
        // This simplifies to lastTimeRemainingEnergy - (remainingMin * 60 + seconds): the saved
        // countdown minus the leftover time not covered by whole points. Continuing the example
        // with 300 s saved: 300 - 620 = -320.
        RecoverTime = RecoverMinute * 60 - (remainingMin * 60 + seconds) - (RecoverMinute * 60 - lastTimeRemainingEnergy);
        // A negative result means the leftover time also ran out the saved countdown, so one more
        // point is added and the countdown wraps: 900 + (-320) = 580 seconds.
        if (RecoverTime < 0 && SC_Global.strengthCurrent < SC_Global.StrengthAll)
        {
            SC_Global.strengthCurrent += 1;
            RecoverTime = RecoverMinute * 60 + RecoverTime;
        }
    }
}

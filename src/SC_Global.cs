/*
 * Static state shared across scenes. Strength and the mode unlock flags are properties backed by
 * PlayerPrefs, so they survive restarts. gameModel, taskLevel, taskBulletNum and isVideoLock are
 * plain static fields that reset when the app starts.
 */
using UnityEngine;

public class SC_Global
{
    public enum GameModel
    {
        Normal,//普通模式
        GoodPeople,//不要误杀好人
        AvoidPlayer,//躲避玩家
        Grenade,//手榴弹模式
        Task//随机任务模式
    };

    public static GameModel gameModel = GameModel.Normal;
    /// <summary>
    /// Current Task stage. GameManager advances it and LevelLoader resets it to 1.
    /// </summary>
    public static int taskLevel = 1;
    public static int taskBulletNum = 8;

    public static int StrengthAll = 10;
    

    public static int strengthCurrent
    {
        set { PlayerPrefs.SetInt("StrengthCurrent", value); }
        // Every read and write goes straight to PlayerPrefs. It reads 20 until a value is first
        // stored.
        get { return PlayerPrefs.GetInt("StrengthCurrent", 20); }
    }

    /// <summary>
    /// 关卡解锁情况
    /// </summary>

    public static string lockGoodPeople
    {
        set { PlayerPrefs.SetString("LockGoodPeople", value); }
        // A flag of "1" means unlocked, and GameManager.PlayerWon sets it at Normal level 30.
        // Until then it reads "0". The other three flags follow the same pattern at levels 60, 90
        // and 120.
        get { return PlayerPrefs.GetString("LockGoodPeople", "0"); }
    }

    public static string lockGrenade
    {
        set { PlayerPrefs.SetString("LockGrenade", value); }
        get { return PlayerPrefs.GetString("LockGrenade", "0"); }
    }

    public static string lockAvoidPlayer
    {
        set { PlayerPrefs.SetString("LockAvoidPlayer", value); }
        get { return PlayerPrefs.GetString("LockAvoidPlayer", "0"); }
    }

    public static string lockTask
    {
        set { PlayerPrefs.SetString("LockTask", value); }
        get { return PlayerPrefs.GetString("LockTask", "0"); }
    }

    /// <summary>
    /// Set to 0 at Normal milestones to request the unlock prompt. PlayerWon sets it back to 1
    /// after showing it.
    /// </summary>
    public static int isVideoLock = 1;//是否弹出视频解锁新模式  弹出为0

}

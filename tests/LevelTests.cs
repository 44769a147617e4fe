/*
 * Plays whole levels through the Play helpers and checks what the game shows, saves and prints.
 * Each test starts with Launch, moves between scenes with LevelLoader taps and reads the results
 * from the active scene name, the objects found, PlayerPrefs and SC_Global statics. The tests
 * cover how modes pick scenes, stamina gating, aiming and shooting, star costs per bullet, win and
 * loss timing, saved stars, mode unlocks, multi-stage tasks and the last-level stop.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : Play
{
    static string Scene() { return SceneManager.GetActiveScene().name; }

    /// <summary>
    /// Regex.Escape is needed because the counted names contain "(Clone)", and unescaped
    /// parentheses would form a regex group that never matches the literal text.
    /// </summary>
    static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

    [Fact]
    public void PlayingALevelLoadsItsModesScene()
    {
        // The OPPO channel is the one whose level start prints the interstitial ad line asserted
        // next, and "Last Level" is seeded with 7 so that OpenLast has a known target.
        Launch("OPPO", () => Saved("Last Level", 7));
        Assert.Contains("activity: UShowInterstitialAd(10000)", Type("tap UIMenuManager OpenChapters", "tap LevelButton3 PlayLevel"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        // Going home before each mode matters because each Open call starts from the menu's
        // chapter buttons.
        foreach (var mode in new[] { "GoodPeople", "Grenade", "AvoidPlayer", "Task" })
        {
            Type("tap LevelLoader LoadScene 0");
            Open(mode + "Chapters", 2);
            Assert.Equal(mode + "2", Scene());
        }
        // After levels in other modes, OpenLast still loads "Level 7", the level saved as last
        // before launch.
        Type("tap LevelLoader LoadScene 0", "tap LevelLoader OpenLast");
        Assert.Equal("Level 7", Scene());
    }

    [Fact]
    public void WithoutStaminaEveryLoadButHomeOpensTheAddStaminaPanel()
    {
        // One stamina point is saved, and the win below spends it, so stamina is zero for the rest
        // of the test.
        Launch(saved: () => Stamina(1));
        Type("tap LevelLoader OpenLast");
        KillEnemy();
        Assert.Equal(0, SC_Global.strengthCurrent);
        // With no stamina, every one of these loads leaves the player in "Level 1" with the
        // AddStrength panel shown, while LoadScene 0 still goes home.
        foreach (var load in new[] { "LoadeNext", "FinishReload", "LoadScene 2" })
        {
            Type("tap LevelLoader " + load);
            Assert.Equal("Level 1", Scene());
            Assert.True(Shown("AddStrength"));
        }
        Type("tap LevelLoader LoadScene 0");
        Assert.Equal("Main menu", Scene());
        Type("tap LevelLoader OpenLast");
        Assert.True(Shown("AddStrength"));
        Open("Chapters", 1);
        Assert.Equal("Main menu", Scene());
    }

    [Fact]
    public void AimingTurnsTheArmAndAShotFliesAlongItUsingUpAnIcon()
    {
        Launch();
        // The arm sits at (0, 1), so the pointer at (10, 5) lies 10 across and 4 up from it:
        // atan(4/10) is 21.8 degrees, and the slope 0.4 is what the bullet checks below expect.
        Type("tap LevelLoader OpenLast", "mouse 10 5", "tap Player HandleAimingInput true", "wait 1");
        Assert.Contains("Arm (0, 1) angle 21.8", Look("Arm"));
        Assert.Contains("Aiming Line", Look("Arm"));
        Assert.Contains("sound: Shot", Type("tap Player Shoot"));
        var bullet = GameObject.Find("Bullet(Clone)").GetComponent<Rigidbody2D>();
        Assert.Equal(20, bullet.velocity.magnitude, 3);
        Assert.Equal(0.4f, bullet.velocity.y / bullet.velocity.x, 3);
        // Subtracting the arm position gives the bullet's offset from the arm, and a ratio of 0.4
        // shows that it left along the aim line.
        Vector2 fromArm = bullet.transform.position - new Vector3(0, 1, 0);
        Assert.Equal(0.4f, fromArm.y / fromArm.x, 3);
        var icons = Look("UIBulletBar");
        // After one shot, one gold icon and three plain ones remain out of five.
        Assert.Equal(1, Count(icons, "BulletIcon gold(Clone)"));
        Assert.Equal(3, Count(icons, "BulletIcon(Clone)"));
        Type("tap Player HandleAimingInput false");
        Assert.DoesNotContain("Aiming Line", Look("Arm"));
    }

    [Fact]
    public void GoldenBulletsCostNoStarPlainOnesOneEachAndAnEmptyGunLoses()
    {
        Launch();
        Type("tap LevelLoader OpenLast");
        // Five bullets in all: the first two cost no star, the third drops stars from 3 to 2, and
        // after the fifth stars reach 0.
        Shoot(-10, 1);
        Shoot(-10, 1);
        Assert.Equal(3, GameManager.instance.stars);
        Shoot(-10, 1);
        Assert.Equal(2, GameManager.instance.stars);
        Shoot(-10, 1);
        Shoot(-10, 1);
        Assert.Equal(0, GameManager.instance.stars);
        // Running out of bullets alone does not lose; only a tap on Shoot with an empty gun shows
        // LostPanel.
        Assert.False(Shown("LostPanel"));
        Type("tap Player Shoot");
        Assert.True(Shown("LostPanel"));
    }

    [Fact]
    public void AKillWinsAtOnceInNormalAndTwoSecondsLaterInGoodPeople()
    {
        Launch();
        Type("tap LevelLoader OpenLast");
        Assert.Contains("sound: EnemyScream", KillEnemy());
        Assert.True(Shown("WinPanel"));
        Assert.Contains("Blood", Look("Enemy"));
        // Killing the enemy frees the head's hinge limits.
        Assert.False(GameObject.Find("EnemyHead").GetComponent<HingeJoint2D>().useLimits);

        Type("tap LevelLoader LoadScene 0");
        Open("GoodPeopleChapters", 1);
        // KillEnemy already waits one second after the shot, so the panel is still hidden at that
        // point and appears once 1.5 more seconds pass, past the two-second delay.
        KillEnemy();
        Assert.False(Shown("WinPanel"));
        Type("wait 1.5");
        Assert.True(Shown("WinPanel"));
    }

    [Fact]
    public void ADeathTurnsTheTwoSecondWaitIntoALoss()
    {
        Launch();
        Open("GoodPeopleChapters", 1);
        // The shot at (10, -3) hits a good person in this scene, which loses at once, and a later
        // kill must not turn the pending wait into a win.
        Assert.Contains("sound: GoodPersonScream", Shoot(10, -3));
        Assert.True(Shown("LostPanel"));
        KillEnemy();
        Type("wait 2");
        Assert.False(Shown("WinPanel"));

        Type("tap LevelLoader LoadScene 0");
        Open("AvoidPlayerChapters", 1);
        // In AvoidPlayer, a bullet aimed at (14, 1) comes back at (-20, 0) and hits the player.
        Assert.Contains("sound: PlayerScream", Shoot(14, 1) + Type("wait 0.5"));
        Assert.Equal(new Vector2(-20, 0).ToString(), GameObject.Find("Bullet(Clone)").GetComponent<Rigidbody2D>().velocity.ToString());
        Assert.True(Shown("LostPanel"));
        KillEnemy();
        Type("wait 2");
        Assert.False(Shown("WinPanel"));
    }

    [Fact]
    public void AWinShowsTextAndStarsSpendsStaminaAndSavesTheStars()
    {
        Launch();
        Type("tap LevelLoader OpenLast");
        KillEnemy();
        // The perfect-win text is expected because one shot left three stars.
        Assert.Contains("\"完美通关\"", Look("WinText"));
        Assert.False(Shown("HUD"));
        Assert.False(Shown("LostPanel"));
        Assert.True(Shown("Star1"));
        Assert.False(Shown("Star2"));
        // Stars appear one after another: Star2 is not yet shown right after the win, and Star3 is
        // shown after 0.7 seconds.
        Type("wait 0.7");
        Assert.True(Shown("Star3"));
        // Launch stamina is 20, and a win costs one point.
        Assert.Equal(19, SC_Global.strengthCurrent);
        Assert.Equal(3, PlayerPrefs.GetInt("Level 1", -1));
    }

    [Fact]
    public void AWorseWinKeepsTheBestStarsOfThatModeAndLevel()
    {
        Launch(saved: () => Saved("GoodPeopleLevel 1", 3));
        Open("GoodPeopleChapters", 1);
        // Three shots plus the killing shot make four, which leaves one star and the non-perfect
        // win text, yet the saved 3 for this mode and level stays.
        Shoot(-10, 1);
        Shoot(-10, 1);
        Shoot(-10, 1);
        KillEnemy();
        Type("wait 2");
        Assert.Contains("\"通过关卡\"", Look("WinText"));
        Assert.Equal(3, PlayerPrefs.GetInt("GoodPeopleLevel 1", -1));
        // -1 is the default, so it shows that a GoodPeople win never writes the Normal key "Level
        // 1".
        Assert.Equal(-1, PlayerPrefs.GetInt("Level 1", -1));
    }

    [Fact]
    public void NormalWinsUnlockAModeAtThirtyAndOfferTheNextLockedOneAtFifteens()
    {
        Launch();
        // A win on Normal level 30 sets lockGoodPeople to "1" without the NewModeLock panel, and
        // the menu then hides that mode's lock.
        Open("Chapters", 30);
        KillEnemy();
        Assert.Equal("1", SC_Global.lockGoodPeople);
        Assert.False(Shown("NewModeLock"));
        Type("tap LevelLoader LoadScene 0");
        Assert.False(Shown("GoodPeopleLock"));
        Open("Chapters", 45);
        KillEnemy();
        Assert.Contains("fill 1 GrenadeMode", Look("NewModeLock"));
    }

    [Fact]
    public void ATaskRunsFiveStagesCarryingItsBullets()
    {
        Launch();
        Open("TaskChapters", 1);
        // taskBulletNum starts at 8, and each stage uses one shot, so after stages 1 to 4 the bar
        // shows 7, 6, 5 and 4 plain icons.
        for (int stage = 1; stage < 5; stage++)
        {
            KillEnemy();
            Assert.Contains("\"" + stage + "/5\"", Look("TaskNextPanel"));
            Type("tap GameManager TaskNextButtonOnClick");
            Assert.Equal("Task1-" + (stage + 1), Scene());
            Assert.Equal(8 - stage, Count(Look("UIBulletBar"), "BulletIcon(Clone)"));
        }
        KillEnemy();
        Assert.Contains("\"完美通关\"", Look("WinText"));
        // Finishing the fifth stage sets taskLevel back to 1 and saves three stars under
        // "TaskLevel 1".
        Assert.Equal(1, SC_Global.taskLevel);
        Assert.Equal(3, PlayerPrefs.GetInt("TaskLevel 1", -1));
    }

    [Fact]
    public void InATaskTheLastTwoBulletsCostStars()
    {
        Launch();
        Open("TaskChapters", 1);
        // In a task, the first five shots keep 3 stars, the sixth leaves 2 and the seventh leaves
        // 0.
        for (int shot = 0; shot < 5; shot++)
        {
            Shoot(-10, 1);
        }
        Assert.Equal(3, GameManager.instance.stars);
        Shoot(-10, 1);
        Assert.Equal(2, GameManager.instance.stars);
        Shoot(-10, 1);
        Assert.Equal(0, GameManager.instance.stars);
    }

    [Fact]
    public void AfterAResultTheLevelReloadsMovesOnOrGoesHome()
    {
        Launch();
        Type("tap LevelLoader OpenLast");
        KillEnemy();
        // LoadeNext moves to level 2, while Reload and FinishReload both stay on the level now
        // loaded.
        Type("tap LevelLoader LoadeNext");
        Assert.Equal("Level 2", Scene());
        Type("tap LevelLoader Reload");
        Assert.Equal("Level 2", Scene());
        Type("tap LevelLoader FinishReload");
        Assert.Equal("Level 2", Scene());
        Type("tap LevelLoader LoadScene 0");
        Assert.Equal("Main menu", Scene());

        Open("TaskChapters", 1);
        KillEnemy();
        // Reloading from task stage 2 restarts at scene "Task1" with taskLevel back to 1.
        Type("tap GameManager TaskNextButtonOnClick", "tap LevelLoader Reload");
        Assert.Equal("Task1", Scene());
        Assert.Equal(1, SC_Global.taskLevel);
    }

    [Fact]
    public void TheNextLevelStopsAtAModesLastLevelWithAToast()
    {
        Launch("OPPO");
        // Level 120 is the last Normal level here and Task30 the last task, so LoadeNext only
        // prints a toast and stays; in a task it also resets taskLevel from 3 to 1.
        Open("Chapters", 120);
        Assert.Contains("toast: 已通关", Type("tap LevelLoader LoadeNext"));
        Assert.Equal("Level 120", Scene());
        Type("tap LevelLoader LoadScene 0");
        Open("TaskChapters", 30);
        SC_Global.taskLevel = 3;
        Assert.Contains("toast: 已通关", Type("tap LevelLoader LoadeNext"));
        Assert.Equal("Task30", Scene());
        Assert.Equal(1, SC_Global.taskLevel);
    }
}

/*
 * Drives the main menu through the Play helpers and checks what it shows and stores. Launch state
 * is read from the stamina widgets, mode lock blocks and sound buttons. Chapter screens show
 * per-mode stars and lock state, and sound buttons toggle both PlayerPrefs and mixer output. Each
 * test seeds PlayerPrefs before launch where it needs saved progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void LaunchShowsStaminaLocksAndSettingsAndKeepsOneOfEachLastingObject()
    {
        Launch();
        // With stamina at 20 and StrengthAll at 10, the number reads "20/10" and the bar fill is
        // 20/10 = 2; the timer shows no quoted text.
        Assert.Contains("StrengthNum (0, 0) \"20/10\"", Look("StrengthNum"));
        Assert.Contains("fill 2", Look("StrengthFG"));
        Assert.DoesNotContain("\"", Look("StrengthTime"));
        Assert.All(new[] { "GoodPeopleLock", "GrenadeLock", "AvoidPlayerLock", "TaskLock" }, block => Assert.True(Shown(block)));
        Assert.Contains("On (", Look("Music"));
        Assert.DoesNotContain("Off (", Look("SFX"));

        // After a trip to a level and back, each lasting root object must exist exactly once.
        Type("tap LevelLoader OpenLast", "tap LevelLoader LoadScene 0");
        Assert.Equal("Main menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.All(new[] { "SDKManager", "StrengthManager", "Soundtrack" }, name => Assert.Single(Host.Roots(), g => g.name == name));
    }

    [Fact]
    public void ModeBlocksHideOnlyForModesSavedAsUnlocked()
    {
        // Only the stored string "1" unlocks, so "2" leaves the Task block shown, and GoodPeople,
        // with no key, stays locked.
        Launch(saved: () => { PlayerPrefs.SetString("LockGrenade", "1"); PlayerPrefs.SetString("LockTask", "2"); });
        Assert.False(Shown("GrenadeLock"));
        Assert.True(Shown("TaskLock"));
        Assert.True(Shown("GoodPeopleLock"));
    }

    [Fact]
    public void ChaptersShowAModesSavedProgressAndScrollAPageAtATime()
    {
        // Only "GoodPeopleLevel 2" is saved: level 1 is open with no stars, level 2 shows two
        // stars, and level 3 stays locked.
        Launch(saved: () => Saved("GoodPeopleLevel 2", 2));
        Type("tap UIMenuManager OpenGoodPeopleChapters");
        Assert.Equal(SC_Global.GameModel.GoodPeople, SC_Global.gameModel);
        Assert.Contains("Unlocked (", Look("LevelButton1"));
        Assert.DoesNotContain("Star", Look("LevelButton1"));
        var second = Look("LevelButton2");
        Assert.Contains("\"2\"", second);
        Assert.Contains("Star2", second);
        Assert.DoesNotContain("Star3", second);
        Assert.Contains("Locked (", Look("LevelButton3"));

        // The list position is read after a two-second wait, once the moves are done; after up,
        // down and down it ends at 1400, and two ups bring it back to 0.
        Type("tap UIChapters MoveUp", "tap UIChapters MoveDown", "tap UIChapters MoveDown", "wait 2");
        Assert.Contains("ChapterList (0, 1400)", Look("ChapterList"));
        Type("tap UIChapters MoveUp", "tap UIChapters MoveUp", "wait 2");
        Assert.Contains("ChapterList (0, 0)", Look("ChapterList"));

        // Going back to the menu from chapters resets the mode to Normal.
        Type("tap UIMenuManager OpenMenu GoodPeopleChapters");
        Assert.False(Shown("GoodPeopleChapters"));
        Assert.True(Shown("Menu"));
        Assert.Equal(SC_Global.GameModel.Normal, SC_Global.gameModel);
    }

    [Fact]
    public void LevelButtonsReadTheirOwnModesKeysAndLevelOneIsOpenOutsideNormal()
    {
        // In Normal, level 1 needs its own saved key, so it shows as locked while level 2 reads
        // its three stars; in Grenade, level 1 is open without a key and level 2 is locked because
        // only the Normal key exists.
        Launch(saved: () => Saved("Level 2", 3));
        Type("tap UIMenuManager OpenChapters");
        Assert.Contains("Locked (", Look("LevelButton1"));
        Assert.Contains("Star3", Look("LevelButton2"));
        Type("tap UIMenuManager OpenMenu NormalChapters", "tap UIMenuManager OpenGrenadeChapters");
        Assert.Contains("Unlocked (", Look("LevelButton1"));
        Assert.Contains("Locked (", Look("LevelButton2"));
    }

    [Fact]
    public void ASettingButtonFlipsSavesShowsAndSetsTheMixer()
    {
        Launch();
        // Turning music off sets its mixer to -80 and saves 0, and turning it back on gives -8.
        Assert.Contains("mixer: Music Volume = -80", Type("tap Music ChangeState"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
        Assert.Contains("Off (", Look("Music"));
        Assert.DoesNotContain("On (", Look("Music"));
        Assert.Contains("mixer: Music Volume = -8", Type("tap Music ChangeState"));
        Assert.Contains("mixer: SFX Volume = -80", Type("tap SFX ChangeState"));
        Assert.Contains("Off (", Look("SFX"));
    }

    [Fact]
    public void AStoredSettingOtherThanOneCountsAsOff()
    {
        // A stored 2 is neither on nor off, and it is treated as off, so launch sets SFX to -80;
        // the next tap turns it on at 0 and saves 1.
        Assert.Contains("mixer: SFX Volume = -80", Launch(saved: () => Saved("SFX", 2)));
        Assert.Contains("Off (", Look("SFX"));
        Assert.Contains("mixer: SFX Volume = 0", Type("tap SFX ChangeState"));
        Assert.Equal(1, PlayerPrefs.GetInt("SFX", 0));
    }

    [Fact]
    public void SkinAndDayButtonsSayTheyAreNotOpenYet()
    {
        Launch();
        // Both buttons print the same toast.
        Assert.Contains("toast: 暂未开放", Type("tap UIMenuManager OnSkinButtonClick"));
        Assert.Contains("toast: 暂未开放", Type("tap UIMenuManager OnDayButtonClick"));
    }
}

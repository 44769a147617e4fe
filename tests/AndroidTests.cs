using UnityEngine;
using Xunit;

public class AndroidTests : Play
{
    [Fact]
    public void BelowTenStaminaComesBackEveryFifteenMinutesWithACountdown()
    {
        Launch(saved: () => Stamina(9));
        Assert.Contains("\"9/10\"", Look("StrengthNum"));
        Assert.Contains("\"14:58\"", Look("StrengthTime"));
        // Fifteen minutes are 900 seconds, so this wait refills the last point and the countdown
        // text goes empty.
        Type("wait 900");
        Assert.Contains("\"10/10\"", Look("StrengthNum"));
        Assert.DoesNotContain("\"", Look("StrengthTime"));
    }

    [Fact]
    public void TheTimeTheGameWasClosedIsCountedAtLaunch()
    {
        Launch(saved: () => Stamina(5, 1210, 300));
        Assert.Contains("\"7/10\"", Look("StrengthNum"));
        Assert.Contains("\"14:49\"", Look("StrengthTime"));
    }

    [Fact]
    public void TimeAwayIsSavedAtPauseAndCountedBackOnResume()
    {
        Launch(saved: () => Stamina(5));
        Type("wait 10", "pause");
        // The saved value is the seconds left on the countdown, about 900 less the 10 waited.
        Assert.Equal(889, PlayerPrefs.GetInt("lastTimeRemainingEnergy"));
        Stamina(5, 1210, 300);
        Type("resume", "wait 0.02");
        Assert.Equal(7, SC_Global.strengthCurrent);
        Assert.Contains("\"14:49\"", Look("StrengthTime"));
    }

    [Fact]
    public void TimeAwayCapsAtTenCountsNothingWhenFullAndRefillsWithNoSavedTime()
    {
        Launch(saved: () => Stamina(9, 3600, 300));
        // The time away would pay more than the one missing point, yet the count stops at 10.
        Assert.Equal(10, SC_Global.strengthCurrent);
        Type("resume");
        Assert.Equal(10, SC_Global.strengthCurrent);
        Launch(saved: () => Saved("StrengthCurrent", 3));
        // With no saved time, stamina is set to 20, above the 10 that time away restores.
        Assert.Equal(20, SC_Global.strengthCurrent);
    }

    [Fact]
    public void TheCountdownPadsSecondsUnderTenWithAZero()
    {
        Launch(saved: () => Stamina(5, 0, 126));
        // Seconds under ten get a leading zero: 2:05, not 2:5.
        Assert.Contains("\"2:05\"", Look("StrengthTime"));
    }

    [Fact]
    public void AWatchedVideoPaysStaminaUnlocksTheOfferedModeOrSkipsTheLevel()
    {
        Launch("OPPO", () => Stamina(0));
        Open("Chapters", 15);
        var video = Type("tap AddStrength OnVideoButtonClick");
        Assert.Contains("activity: UShowReward(22222)", video);
        Assert.Contains("toast: 获得奖励", video);
        Assert.False(Shown("AddStrength"));
        Assert.Contains("\"5/10\"", Look("StrengthNum"));

        Type("tap LevelButton15 PlayLevel");
        KillEnemy();
        Assert.True(Shown("NewModeLock"));
        Type("tap UIManager OnFreeModeButtonClick");
        Assert.False(Shown("NewModeLock"));
        Assert.Equal("1", SC_Global.lockGoodPeople);
        Assert.Equal(9, SC_Global.strengthCurrent);

        Type("tap LevelLoader Reload");
        Assert.Contains("Completed True", Type("tap GameManager ShowAddAndSkipLevel"));
        Assert.True(Shown("WinPanel"));
    }

    [Fact]
    public void AVideoPaysOnceOnlyBeforeItsAdClosesAndOnlyOnItsChannels()
    {
        Launch("TOUTIAO", () => Stamina(0));
        Open("Chapters", 1);
        Type("tap AddStrength OnVideoButtonClick", "tap SDKManager onAdClick 22222");
        Assert.Equal(5, SC_Global.strengthCurrent);
        SDKManager.GetInstance().videoState = "2";
        // Once the ad with this unit id closes, a further click must not pay again.
        Type("tap SDKManager onAdClose 22222", "tap SDKManager onAdClick 22222");
        Assert.Equal(5, SC_Global.strengthCurrent);

        Launch("VIVO", () => Stamina(0));
        Open("Chapters", 1);
        // VIVO makes no activity call, so the video pays nothing.
        Assert.DoesNotContain("activity", Type("tap AddStrength OnVideoButtonClick"));
        Assert.Equal(0, SC_Global.strengthCurrent);
    }

    [Fact]
    public void EachChannelSetsUpItsAdsAndShowsBannersAndInterstitials()
    {
        var toutiao = Launch("TOUTIAO");
        foreach (var unit in new[] { "UInitBanner", "UInitFullScreenVideo", "UInitInterstitialAd", "UInitReward" })
        {
            Assert.Contains("activity: " + unit + "(currentActivity, ", toutiao);
        }
        // The first banner comes between 4.9 and 5.1 s after launch and the next between 59.9 and
        // 60.1 s; each wait straddles an edge by 0.1 s.
        Assert.DoesNotContain("UShowBanner", Type("wait 4.9"));
        Assert.Contains("activity: UShowBanner()", Type("wait 0.2"));
        Assert.DoesNotContain("UShowBanner", Type("wait 54.8"));
        Assert.Contains("activity: UShowBanner()", Type("wait 0.2"));
        Assert.Contains("activity: UShowInterstitialAd(10000)", Type("tap UIMenuManager OpenChapters", "tap LevelButton3 PlayLevel"));
        Assert.Contains("activity: UShowFullScreenVideo(11111)", KillEnemy());

        // OPPO sets up three ad units, not TOUTIAO's four.
        Assert.Equal(3, Launch("OPPO").Split("activity: UInit").Length - 1);
        Assert.Contains("activity: UShowNativeBanner()", Type("wait 60.1"));
        Type("tap LevelLoader OpenLast");
        Assert.Contains("activity: UShowInterstitialAd(10001)", KillEnemy());

        Assert.DoesNotContain("activity", Launch("VIVO"));
    }

    [Fact]
    public void TheBackKeyAsksTheActivityOnOppoAndVivoAndElsewhereQuitsOnASecondPress()
    {
        Launch("VIVO");
        var vivo = Type("key Escape");
        Assert.Contains("activity: UBackPressed(currentActivity)", vivo);
        Assert.Contains("activity: UQuitGame(currentActivity)", vivo);
        Launch("OPPO");
        var oppo = Type("key Escape");
        Assert.DoesNotContain("UBackPressed", oppo);
        Assert.Contains("activity: UQuitGame(currentActivity)", oppo);
        Assert.False(game.quit);

        Launch();
        Assert.Contains("toast: 再按一次退出", Type("key Escape"));
        Assert.False(game.quit);
        // After 2.1 s the first press has lapsed, so this one only shows the toast again; the next
        // press, at once, quits.
        Assert.Contains("toast: 再按一次退出", Type("wait 2.1", "key Escape"));
        Assert.False(game.quit);
        Type("key Escape");
        Assert.True(game.quit);
    }

    [Fact]
    public void TheActivitysCallbacksLogOrToast()
    {
        Launch("OPPO");
        Assert.Contains("onAdReadybanner", Type("tap SDKManager onAdReady banner"));
        Assert.Contains("onAdShowbanner", Type("tap SDKManager onAdShow banner"));
        Assert.Contains("onAdFailedbanner", Type("tap SDKManager onAdFailed banner"));
        // The argument is the unit id, an underscore and a flag; only flag 1 shows the toast.
        Assert.Contains("toast: 看完视频才可以获得奖励哦", Type("tap SDKManager onShowMsg 22222_1"));
        Assert.DoesNotContain("toast", Type("tap SDKManager onShowMsg 22222_0"));
    }
}

/*
 * Checks the ad and leaderboard code through what it prints in the shared test scene. The tests
 * count printed lines with Count and Printed, move time on with Engine.Frame, and relaunch with
 * Restart. Restart's optional callback sets the platform or ad ids, and the next start then uses
 * those values.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : SceneTest
{
    [Fact]
    public void An_interstitial_shows_every_third_call_once_loaded_and_a_new_one_loads_after_it_closes()
    {
        // The first two calls show nothing; the third finds an ad loaded and shows it.
        AdNetworks.instance.ShowInterstitial();
        AdNetworks.instance.ShowInterstitial();
        Assert.DoesNotContain("Interstitial ad shown", Printed);
        // Loads from startup are already counted, so later loads are checked against this number.
        int loaded = Count("HandleAdLoaded");
        AdNetworks.instance.ShowInterstitial();
        Assert.Equal(1, Count("Interstitial ad shown: test-interstitial"));
        Assert.Contains("HandleAdClosed", Printed);
        // Closing the shown ad asks for a new one.
        Assert.Equal(loaded + 1, Count("HandleAdLoaded"));
        // A fourth call starts the next count of three, so nothing more shows.
        AdNetworks.instance.ShowInterstitial();
        Assert.Equal(1, Count("Interstitial ad shown"));
    }

    [Fact]
    public void A_banner_loads_at_start_and_shows_and_hides()
    {
        // The banner and the interstitial each load once at start.
        Assert.Equal(2, Count("HandleAdLoaded event received"));
        AdNetworks.instance.ShowBanner();
        Assert.Contains("Banner shown: test-banner", Printed);
        AdNetworks.instance.HideBanner();
        Assert.Contains("Banner hidden: test-banner", Printed);

        Restart(s => { Application.platform = RuntimePlatform.IPhonePlayer; AdNetworks.instance.IOSAppId = "ios-app"; AdNetworks.instance.IOSBannerId = "ios-banner"; });
        Assert.Contains("Mobile ads initialized: ios-app", Printed);
        AdNetworks.instance.ShowBanner();
        Assert.Contains("Banner shown: ios-banner", Printed);
    }

    [Fact]
    public void Ads_that_fail_to_load_are_asked_for_again_5_seconds_later()
    {
        // Empty Android ids make both startup requests fail.
        Restart(s => AdNetworks.instance.AndroidBannerId = AdNetworks.instance.AndroidInterstitialId = string.Empty);
        Assert.Equal(2, Count("HandleFailedToReceiveAd"));
        // At 0.02 s a frame, 245 frames are 4.9 s, short of the 5-second retry; 10 more frames
        // reach 5.1 s, and both requests fail again.
        Engine.Frame(245);
        Assert.Equal(2, Count("HandleFailedToReceiveAd"));
        Engine.Frame(10);
        Assert.Equal(4, Count("HandleFailedToReceiveAd"));
        AdNetworks.instance.ShowBanner();
        AdNetworks.instance.ShowInterstitial();
        AdNetworks.instance.ShowInterstitial();
        AdNetworks.instance.ShowInterstitial();
        Assert.DoesNotContain("shown", Printed);
    }

    [Fact]
    public void A_rewarded_video_gives_its_result_and_none_shows_when_not_ready()
    {
        ShowResult? result = null;
        AdNetworks.instance.ShowRewardedAd(r => result = r);
        Assert.Equal(ShowResult.Finished, result);

        result = null;
        // With no video id the ad is not ready, so the callback never runs and no second video
        // shows.
        AdNetworks.instance.rewardVideoID = string.Empty;
        AdNetworks.instance.ShowRewardedAd(r => result = r);
        Assert.Null(result);
        Assert.Equal(1, Count("Video ad shown"));
    }

    [Fact]
    public void The_leaderboard_signs_in_first_then_takes_scores_and_shows_them()
    {
        // Before sign-in, reporting and showing only start authentication; neither the score nor
        // the board goes out.
        Assert.False(Social.localUser.authenticated);
        Leaderboard.instance.ReportScore(5);
        Leaderboard.instance.ShowLeaderboard();
        Assert.DoesNotContain("Reported score", Printed);
        Assert.DoesNotContain("Leaderboard:", Printed);
        Assert.True(Social.localUser.authenticated);

        // Once the player has tried, the next launch signs in by itself.
        Restart();
        Assert.True(Social.localUser.authenticated);
        Leaderboard.instance.ReportScore(9);
        Leaderboard.instance.ShowLeaderboard();
        Assert.Contains("Leaderboard:", Printed);
        Assert.Contains("YOUR_LEADERBOARD_ID\t9", Printed);
        // The score reported before sign-in is not kept.
        Assert.DoesNotContain("\t5", Printed);
    }

    [Fact]
    public void With_no_internet_the_leaderboard_opens_the_warning()
    {
        // Without internet the warning opens, and no sign-in is tried or remembered.
        Application.internetReachability = NetworkReachability.NotReachable;
        Leaderboard.instance.ShowLeaderboard();
        Assert.True(scene.warningGUI.activeInHierarchy);
        Assert.False(Social.localUser.authenticated);
        Assert.False(PlayerPrefs.HasKey("LeaderboardLogin"));
    }
}

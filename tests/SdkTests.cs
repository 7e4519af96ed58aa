/*
 * Tests CWSDKManager on a reset player by reading the console log through TakeLog: which init
 * numbers turn the switches on, which wrapper calls the ad methods make on Android, that off
 * Android they only log, how a JSON message sent to "AD" is handled by its function field, and
 * that a rewarded video pays at once.
 */
using System.Linq;
using System.Reflection;
using CWSDK;
using UnityEngine;
using Xunit;

public class SdkTests : PlayerTest
{
    /// <summary>
    /// The AndroidJavaClass stub prints "[Android] class.method(args)", so cutting off this prefix
    /// leaves "method(args)".
    /// </summary>
    private const string Wrapper = "[Android] com.melverio.sdkwrapper.SDKWrapper.";

    [Fact]
    public void EachSwitchTurnsOnOnlyWithItsOwnNumber()
    {
        Application.platform = RuntimePlatform.Android;
        CWSDKManager sdk = CWSDKManager.Instance;
        // The reward switch is private, so it is read by reflection.
        FieldInfo direct = typeof(CWSDKManager).GetField("isGetRewardDirectly", BindingFlags.Instance | BindingFlags.NonPublic);

        // 654321 in the second place turns neither switch on; in the first and third places it
        // turns both on. The "can be opened" line is logged only in the second case.
        sdk.InitCWSDK(123456, 654321, 123456);
        Assert.False(sdk.isShowTreasureChest);
        Assert.False((bool)direct.GetValue(sdk));
        Assert.DoesNotContain("treasure chest can be opened", TakeLog());

        sdk.InitCWSDK(654321, 123456, 654321);
        Assert.True(sdk.isShowTreasureChest);
        Assert.True((bool)direct.GetValue(sdk));
        Assert.Contains("treasure chest can be opened: True", TakeLog());
    }

    /// <summary>
    /// Eight calls, two of them Login: on Android, the second Login makes no wrapper call, and the
    /// full-screen video makes two.
    /// </summary>
    private static void CallEachAd(CWSDKManager sdk)
    {
        sdk.ShowBanner();
        sdk.ShowBannerView();
        sdk.HideBanner();
        sdk.ShowInterstitial("i1");
        sdk.ShowFullScreenVideoAd(true);
        sdk.ShowSpalshAd("s1");
        sdk.Login();
        sdk.Login();
    }

    [Fact]
    public void AdCallsReachTheWrapperOnAndroid()
    {
        Application.platform = RuntimePlatform.Android;
        CWSDKManager.Instance.InitCWSDK();
        CallEachAd(CWSDKManager.Instance);
        // Keeps only wrapper lines and strips the prefix; Trim drops the '\r' that a Windows line
        // end leaves after Split('\n').
        string[] calls = TakeLog().Split('\n').Where(l => l.StartsWith("[Android]")).Select(l => l.Trim().Substring(Wrapper.Length)).ToArray();
        Assert.Equal(new[] { "showBannerAd()", "displayBannerAd()", "hideBannerAd()", "showInterstitialAd(i1)",
            "showFullscreenAd()", "showInterstitialAd()", "showSplashAd(s1)", "login()" }, calls);
    }

    [Fact]
    public void AdCallsOnlyLogOffAndroid()
    {
        CWSDKManager.Instance.InitCWSDK();
        CallEachAd(CWSDKManager.Instance);
        string log = TakeLog();
        // Off Android, each of the eight calls logs the not-init message once, the second Login
        // included.
        Assert.Equal(8, Count(log, "CWSDKManager is't init!"));
        Assert.DoesNotContain("[Android]", log);
    }

    /// <summary>
    /// A banner dismissal hides the banner through the wrapper. The no-data and reward-complete
    /// cases are logged, the latter because no reward callback is set. A message with no function
    /// field, or an unknown one, is reported.
    /// </summary>
    [Theory]
    [InlineData("{\"function\":\"onBannerAdDissmiss\"}", Wrapper + "hideBannerAd()")]
    [InlineData("{\"function\":\"onFetchNoData\"}", "暂无广告!")]
    [InlineData("{\"function\":\"onRewardedAdVideoComplete\"}", "reward video call back is null")]
    [InlineData("{\"message\":\"x\"}", "android callback message is null !")]
    [InlineData("{\"function\":\"nope\"}", "message function is null")]
    public void SdkMessagesToAdAreHandledByFunction(string message, string expected)
    {
        Application.platform = RuntimePlatform.Android;
        CWSDKManager.Instance.InitCWSDK();
        // Drops the init output, so only the message's handling is checked.
        TakeLog();
        // The AD object must be active by now: GameObject.Find skips inactive objects and gives
        // null without a match.
        GameObject.Find("AD").SendMessage("AndroidCallUnityADCallBack", message);
        Assert.Contains(expected, TakeLog());
    }

    [Fact]
    public void RewardedVideoGivesTheRewardAndCallsTheActivity()
    {
        // The platform stays LinuxPlayer after the reset, yet the reward runs before
        // ShowRewardedVideoAd returns, and the activity call is still logged.
        bool rewarded = false;
        CWSDKManager.Instance.ShowRewardedVideoAd(RewardedVideoAdType.GetCoin, () => rewarded = true);
        Assert.True(rewarded);
        string log = TakeLog();
        Assert.Contains("设置激励视频回调GetCoin", log);
        Assert.Contains("[Android] com.cyberex.game.UnityPlayerActivity.sa10()", log);
    }
}

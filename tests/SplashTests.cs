/*
 * Starts the splash with FlashControl's fields given as text and checks the log frame by frame.
 * The game scene must show once, at the later of the advice time and the load, with a banner then
 * only when asked. A scene that is not in the build is reported and never loads.
 */
using System;
using UnityEngine;
using Xunit;

public class SplashTests : PlayerTest
{
    private const float Frame = 0.25f;

    // The scene shows at the first frame when both the advice time has passed (Update skips its
    // first frame) and the load is held at 0.9, whichever comes last, and only once.
    [Theory]
    [InlineData(3f, true)]
    [InlineData(0.5f, false)]
    public void GameSceneShowsOnceAfterTheAdviceAndTheLoad(float adviceTime, bool showBanner)
    {
        Application.platform = RuntimePlatform.Android;
        Host.BuildScenes.Add("MainMenu");
        Example.StartSplash("healthyGameAdviceTipTime=" + adviceTime, "isStartShowBanner=" + showBanner);
        int loadedFrame = 0, activeFrame = 0;
        for (int frame = 1; frame <= 40; frame++)
        {
            Host.RunFrame(Frame);
            string log = TakeLog();
            if (log.Contains("Game scene is loaded !")) loadedFrame = frame;
            if (activeFrame == 0 && Application.loadedLevelName == "MainMenu") activeFrame = frame;
            Assert.Equal(activeFrame == frame ? 1 : 0, Count(log, "Show game scene !"));
            Assert.Equal(activeFrame == frame && showBanner ? 1 : 0, Count(log, "SDKWrapper.showBannerAd()"));
        }
        // For 3 s at 0.25 s a frame, this is 1 + 12 = 13, since Update skips the first frame; for
        // 0.5 s it is 1 + 2 = 3.
        int adviceFrame = 1 + (int)Math.Ceiling(adviceTime / Frame);
        Assert.NotEqual(0, loadedFrame);
        Assert.Equal(Math.Max(adviceFrame, loadedFrame), activeFrame);
    }

    [Fact]
    public void SceneNotInTheBuildIsReportedAndNeverShows()
    {
        Host.BuildScenes.Add("MainMenu");
        // Nowhere is not in BuildScenes, so the stub's LoadLevelAsync refuses it. The 40 frames
        // below make 10 s, well past the 1 s advice time.
        Example.StartSplash("gameScene=Nowhere", "healthyGameAdviceTipTime=1");
        for (int frame = 0; frame < 40; frame++)
        {
            Host.RunFrame(Frame);
        }
        string log = TakeLog();
        Assert.Contains("please check scene name param", log);
        Assert.DoesNotContain("Show game scene !", log);
        Assert.Equal("", Application.loadedLevelName);
    }
}

/*
 * Each test builds a fresh chest after PlayerTest has reset the player, then sets the chest switch
 * through InitCWSDK. It drives the chest by invoking its buttons and running frames, and checks
 * which panels are active and what reaches the coin callback.
 */
using System.Text.RegularExpressions;
using CWExtension;
using CWSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChestTests : PlayerTest
{
    private readonly Transform chest;
    /// <summary>
    /// -1 marks a coin callback that never ran; a real payout lies in 50..99.
    /// </summary>
    private int coins = -1;

    public ChestTests()
    {
        // Built after the base constructor's Host.Reset, so each test gets its own chest objects.
        chest = Example.BuildChest().transform;
    }

    private GameObject Part(string panel, string name = null) =>
        name == null ? chest.Find(panel).gameObject : chest.Find(panel).Find(name).gameObject;

    private void Open(int chestPSW)
    {
        // With the first two arguments at 0, a third argument of 654321 shows the chest and 0
        // keeps it hidden, as the tests below check.
        CWSDKManager.Instance.InitCWSDK(0, 0, chestPSW);
        TreasureChestManager.Instance.ShowTreature(n => coins = n);
    }

    [Fact]
    public void ChestStaysHiddenWhenItsSwitchIsOff()
    {
        Open(0);
        Assert.False(Part("BG").activeSelf);
        Assert.False(Part("TreatureBG").activeSelf);
    }

    [Fact]
    public void TapsOpenTheChestAndGetHandsTheCoins()
    {
        Open(654321);
        Assert.True(Part("TreatureBG").activeSelf);
        // Up to 20 taps with a frame after each; the loop stops once the open panel shows, and the
        // next assertion fails if 20 were not enough.
        for (int tap = 0; tap < 20 && !Part("TreatureOpenBG").activeSelf; tap++)
        {
            Part("TreatureBG", "CrazyClickBtn").GetComponent<Button>().onClick.Invoke();
            Host.RunFrame(0.03f);
        }
        Assert.True(Part("TreatureOpenBG").activeSelf);
        Match text = Regex.Match(Part("TreatureOpenBG", "GetCoinText").GetComponent<Text>().text, "^恭喜您获得(\\d+)金币$");
        Assert.True(text.Success);
        int shown = int.Parse(text.Groups[1].Value);
        Assert.InRange(shown, 50, 99);

        // The claim button hands the shown number to the callback and hides both panels.
        Part("TreatureOpenBG", "CrazyClickBtn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(shown, coins);
        Assert.False(Part("TreatureOpenBG").activeSelf);
        Assert.False(Part("BG").activeSelf);
    }

    [Fact]
    public void CloseButtonShowsAfterItsDelayAndClosesTheChest()
    {
        Open(654321);
        // The button must still be hidden after three 0.5 s frames and shown after the fourth,
        // which pins its delay to that stretch of frames.
        for (int frame = 0; frame < 3; frame++)
        {
            Host.RunFrame(0.5f);
        }
        Assert.False(Part("TreatureBG", "CloseBtn").activeSelf);
        Host.RunFrame(0.5f);
        Assert.True(Part("TreatureBG", "CloseBtn").activeSelf);

        Part("TreatureBG", "CloseBtn").GetComponent<Button>().onClick.Invoke();
        Assert.False(Part("TreatureBG").activeSelf);
        Assert.False(Part("BG").activeSelf);
        Assert.Equal(-1, coins);
    }
}

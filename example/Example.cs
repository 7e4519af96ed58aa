// The start: plays the Unity player's part. It runs as Android with "MainMenu" in the build,
// wakes the splash screen with the inspector fields given as field=value, runs frames until the
// game scene is active, opens the treasure chest, makes each ad call, and hands each line of
// standard input to the ad SDK's callback object "AD", as the Android side would.
using System;
using System.Globalization;
using System.Reflection;
using CWExtension;
using CWSDK;
using UnityEngine;
using UnityEngine.UI;
using Util;

public static class Example
{
    public const float FrameTime = 1f / 30;
    private const int GiveUpFrames = 30 * 20;

    public static void Main(string[] args)
    {
        Application.platform = RuntimePlatform.Android;
        Host.BuildScenes.Add("MainMenu");

        StartSplash(args);
        int frames = 0;
        while (Application.loadedLevelName == "" && frames < GiveUpFrames)
        {
            Host.RunFrame(FrameTime);
            frames++;
        }
        Console.WriteLine(Application.loadedLevelName == ""
            ? $"No game scene is active after {GiveUpFrames * FrameTime:0.#} s: giving up."
            : $"Game scene \"{Application.loadedLevelName}\" is active after {frames * FrameTime:0.##} s.");

        Transform chest = BuildChest().transform;
        TreasureChestManager.Instance.ShowTreature(coins => Console.WriteLine($"Coin callback: {coins}"));
        Transform treatureBG = chest.Find("TreatureBG");
        Transform treatureOpenBG = chest.Find("TreatureOpenBG");
        if (!treatureBG.gameObject.activeSelf)
        {
            Console.WriteLine("The treasure chest is off (showTreasureChestPSW=654321 turns it on).");
        }
        Button tapButton = treatureBG.Find("CrazyClickBtn").GetComponent<Button>();
        Image bar = treatureBG.Find("treatureLight").GetComponent<Image>();
        while (treatureBG.gameObject.activeSelf)
        {
            tapButton.onClick.Invoke();
            Host.RunFrame(FrameTime);
            Console.WriteLine($"Tap: the bar is at {bar.fillAmount:0.00}");
        }
        if (treatureOpenBG.gameObject.activeSelf)
        {
            Console.WriteLine(treatureOpenBG.Find("GetCoinText").GetComponent<Text>().text);
            treatureOpenBG.Find("CrazyClickBtn").GetComponent<Button>().onClick.Invoke();
        }

        CWSDKManager sdk = CWSDKManager.Instance;
        sdk.ShowBanner();
        sdk.ShowBannerView();
        sdk.HideBanner();
        sdk.ShowInterstitial("interstitial-1");
        sdk.ShowFullScreenVideoAd(true);
        sdk.ShowSpalshAd("splash-1");
        sdk.Login();
        sdk.Login();
        sdk.ShowRewardedVideoAd(RewardedVideoAdType.GetCoin, () => Console.WriteLine("The reward is given."));
        Console.WriteLine($"Game language: {LanguageUtil.Instance.gameLanguage}");

        Console.WriteLine("Ad SDK messages, one JSON a line, from standard input:");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            GameObject.Find("AD").SendMessage("AndroidCallUnityADCallBack", line);
            Host.RunFrame(FrameTime);
        }
    }

    // The splash scene's object: its inspector fields are set before Awake, as a scene file does.
    public static void StartSplash(params string[] fields)
    {
        var splash = new GameObject("Splash");
        splash.SetActive(false);
        var flashControl = splash.AddComponent<FlashControl>();
        foreach (string field in fields)
        {
            string[] pair = field.Split('=', 2);
            FieldInfo info = typeof(FlashControl).GetField(pair[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?? throw new ArgumentException("FlashControl has no field " + pair[0]);
            info.SetValue(flashControl, Convert.ChangeType(pair[1], info.FieldType, CultureInfo.InvariantCulture));
        }
        splash.SetActive(true);
    }

    // The chest object with the children that TreasureChestManager looks up; its BG starts hidden.
    public static GameObject BuildChest()
    {
        var chest = new GameObject("TreasureChest");
        Child(chest, "BG").SetActive(false);
        GameObject treatureBG = Child(chest, "TreatureBG");
        Child(treatureBG, "treatureLight").AddComponent<Image>();
        Child(treatureBG, "CrazyClickBtn").AddComponent<Button>();
        Child(treatureBG, "CloseBtn").AddComponent<Button>();
        GameObject treatureOpenBG = Child(chest, "TreatureOpenBG");
        Child(treatureOpenBG, "CrazyClickBtn").AddComponent<Button>();
        Child(treatureOpenBG, "GetCoinText").AddComponent<Text>();
        chest.AddComponent<AudioSource>();
        chest.AddComponent<TreasureChestManager>();
        return chest;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}

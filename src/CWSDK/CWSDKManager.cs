/*
 * Bridges Unity to a native ad SDK on Android by calling static Java methods by name. Instance
 * creates a persistent GameObject named "AD" on first use. Native callbacks arrive as JSON in
 * AndroidCallUnityADCallBack, which LitJson parses into Message and dispatches by its function
 * field. InitCWSDK must run first: it sets the debug flags and, only on Android, creates the Java
 * class. Until then, every SDK call only logs and returns, or returns default.
 */
using LitJson;
using System;
using UnityEngine;

namespace CWSDK
{
    /// <summary>
    /// The constants serve both as Java static method names and as the function values in native
    /// callbacks, so each must match its native counterpart exactly.
    /// </summary>
    public class ADFunName
    {
        public const string SHOW_SPLASH_AD = "showSplashAd";
        public const string SHOW_BANNER_AD = "showBannerAd";
        public const string DISPLAY_BANNER_AD = "displayBannerAd";
        public const string HIDE_BANNER_AD = "hideBannerAd";
        public const string SHOW_INTERSTITIAL_AD = "showInterstitialAd";
        public const string SHOW_FULLSCREEN_AD = "showFullscreenAd";
        public const string SHOW_REWARDED_AD = "showRewardedAd";
        public const string IS_SHOW_BANNER = "isShowBanner";
        public const string GET_POP_BOX_TIME = "getPopBoxTime";

        public const string ON_BANNERAD_LOADED = "onBannerAdLoaded";
        public const string ON_BANNERAD_SHOW = "onBannerAdShow";
        public const string ON_BANNERAD_DISSMISS = "onBannerAdDissmiss";
        public const string ON_REWARDEDAD_SHOW = "onRewardedAdShow";
        public const string ON_REWARDEDVIDEO_CLICK = "onRewardedVideoClick";
        public const string ON_REWARDEDAD_CLOSE = "onRewardedAdClose";
        public const string ON_REWARDEDAD_VIDEO_COMPLETE = "onRewardedAdVideoComplete";
        public const string ON_REWARDEDAD_VIDEO_ERROR = "onRewardedAdVideoError";
        public const string ON_FETCH_NO_DATA = "onFetchNoData";
        public const string ON_FETCH_FAILED = "onFetchFailed";
        public const string ON_FETCH_SUCCESS = "onFetchSuccess";
        public const string ON_REWARDEDAD_NO_AD = "onRewardedAdNoAd";
        public const string ON_REWARDEDAD_SKIPPED_VIDEO = "onRewardedAdSkippedVideo";
        public const string ON_VIDEO_SHOW_FAIL = "onVideoShowFail";
        public const string IS_REWARDED_VIDEO_AD_READY = "isRewardedVideoAdReady";
        public const string LOGIN = "login";
    }

    public class CWSDKManager : MonoBehaviour
    {
        private static CWSDKManager _instance;

        private const string SDK_PACKAGE_NAME = "com.melverio.sdkwrapper.SDKWrapper";

        /// <summary>
        /// Name of the GameObject that Instance creates and that native callbacks target.
        /// </summary>
        private const string SDK_CALLBACK_OBJ_NAME = "AD";


        /// <summary>
        /// Stays null before InitCWSDK and on every non-Android platform; both
        /// CallAndroidStaticFunc overloads check it.
        /// </summary>
        private AndroidJavaClass CWSDK_ANDROID_JAVA_CLASS;

        /// <summary>
        /// Read by RewardVideoCallBack when a video completes; no method in this class assigns it.
        /// </summary>
        private Action rewardedVideoCallBack;

        private bool isShowSplashAfterRewardVideo;

        /// <summary>
        /// Set by ShowRewardedAd and cleared after a reward callback; it is only logged, never
        /// compared.
        /// </summary>
        public Enum currentRewardedVideoType;

        private bool isShowSDKLog;

        public bool isShowTreasureChest;

        //直接获取
        private bool isGetRewardDirectly;

        private bool isLogin;

        /// <summary>
        /// Not locked, and reading it from any script creates the object; DontDestroyOnLoad keeps
        /// it, and so the callback target, across scene loads.
        /// </summary>
        public static CWSDKManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject obj = new GameObject(SDK_CALLBACK_OBJ_NAME);
                    _instance = (CWSDKManager)obj.AddComponent(typeof(CWSDKManager));
                    DontDestroyOnLoad(obj);
                }

                return _instance;
            }
        }

        /// <summary>
        /// Each flag turns on only when its code matches exactly, so the zero defaults leave all
        /// three off. The flags are never reset to false, so calling this again cannot disable
        /// them.
        /// </summary>
        public void InitCWSDK(int directGetRewardPSW = 0, int openSDKLogPSW = 0, int treatureChestPSW = 0)
        {
            Debug.Log("Init CWSDK!");

            if (openSDKLogPSW == 123456)
            {
                isShowSDKLog = true;
            }

            if (treatureChestPSW == 654321)
            {
                isShowTreasureChest = true;
            }

            if (directGetRewardPSW == 654321)
            {
                isGetRewardDirectly = true;
            }


            // In the editor or on other platforms the Java class is never created, so all SDK
            // calls become logged no-ops.
            if (Application.platform == RuntimePlatform.Android)
            {
                CWSDK_ANDROID_JAVA_CLASS = new AndroidJavaClass(SDK_PACKAGE_NAME);

                DebugSDKLog("sdk unity call android Check whether the treasure chest can be opened: " + isShowTreasureChest);
            }
        }

        /// <summary>
        /// SDK log 
        /// </summary>
        /// <param name="content"></param>
        private void DebugSDKLog(string content)
        {
            if (isShowSDKLog)
            {
                Debug.Log(content);
            }
        }

        /// <summary>
        /// 判断banner是否显示了
        /// </summary>
        /// <returns></returns>
        private bool IsShowBanner()
        {
            // Off Android this yields default(bool), which is false.
            return CallAndroidStaticFunc<bool>(ADFunName.IS_SHOW_BANNER);
        }

        /// <summary>
        /// 调用SDK方法
        /// </summary>
        /// <param name="adFuncName"></param>
        /// <param name="id"></param>
        private void CallAndroidStaticFunc(string adFuncName, string id = null)
        {
            if (CWSDK_ANDROID_JAVA_CLASS == null)
            {
                Debug.Log("CWSDKManager is't init!");
                return;
            }

            DebugSDKLog("sdk unity call android : " + adFuncName);

            // Without an id the Java method is called with no arguments; with one, it receives the
            // id as a single string argument.
            if (id == null)
            {
                CWSDK_ANDROID_JAVA_CLASS.CallStatic(adFuncName);
                return;
            }

            CWSDK_ANDROID_JAVA_CLASS.CallStatic(adFuncName, id);
        }
        private T CallAndroidStaticFunc<T>(string adFuncName)
        {
            if (CWSDK_ANDROID_JAVA_CLASS == null)
            {
                Debug.Log("CWSDKManager is't init!");
                // Returns default(T), such as false for bool, so callers cannot tell an
                // uninitialized SDK from a real false.
                return default;
            }

            DebugSDKLog("sdk unity call android : " + adFuncName);

            return CWSDK_ANDROID_JAVA_CLASS.CallStatic<T>(adFuncName);
        }

        /// <summary>
        /// 抹平ios、安卓返回奖励视频字段差异
        /// </summary>
        /// <param name="msg"></param>
        public void AndroidCallUnityADCallBack(string msg)
        {
            // LitJson maps JSON keys onto Message's public fields by name; only function is used
            // for dispatch.
            Message resultMsg =JsonMapper.ToObject<Message>(msg);

            DebugSDKLog("sdk android call unity callback: " + msg);

            // A missing function key leaves the field null, so such messages are logged and
            // dropped here before the switch.
            if (resultMsg == null || resultMsg.function == null)
            {
                Debug.LogError("sdk error : android callback message is null !");

                return;
            }

            // A function name not listed below falls to the default branch and is only logged.
            switch (resultMsg.function)
            {
                case ADFunName.ON_BANNERAD_LOADED:
                    OnBannerAdLoaded();
                    break;
                case ADFunName.ON_BANNERAD_SHOW:
                    OnBannerAdShow();
                    break;
                case ADFunName.ON_BANNERAD_DISSMISS:
                    OnBannerAdDissmiss();
                    break;
                case ADFunName.ON_REWARDEDAD_SHOW:
                    OnRewardedAdShow();
                    break;
                case ADFunName.ON_REWARDEDVIDEO_CLICK:
                    OnRewardedVideoClick();
                    break;
                case ADFunName.ON_REWARDEDAD_CLOSE:
                    OnRewardedAdClose();
                    break;
                case ADFunName.ON_REWARDEDAD_VIDEO_COMPLETE:
                    // Video completion is the only callback that reaches the reward logic.
                    RewardVideoCallBack();
                    break;
                case ADFunName.ON_REWARDEDAD_VIDEO_ERROR:
                    OnRewardedAdVideoError();
                    break;
                case ADFunName.ON_FETCH_NO_DATA:
                    OnFetchNoData();
                    break;
                case ADFunName.ON_FETCH_FAILED:
                    OnFetchFailed();
                    break;
                case ADFunName.ON_FETCH_SUCCESS:
                    OnFetchSuccess();
                    break;
                case ADFunName.ON_REWARDEDAD_NO_AD:
                    OnRewardedAdNoAd();
                    break;
                case ADFunName.ON_REWARDEDAD_SKIPPED_VIDEO:
                    // The skipped-video callback is routed to OnRewardedVideoClick, which only
                    // logs.
                    OnRewardedVideoClick();
                    break;
                case ADFunName.ON_VIDEO_SHOW_FAIL:
                    OnVideoShowFail();
                    break;
                default:
                    Debug.Log("sdk error : message function is null");
                    break;
            }
        }

        private void OnBannerAdLoaded()
        {
            DebugSDKLog("android call unity: onBannerAdLoaded");
        }

        private void OnBannerAdShow()
        {
            DebugSDKLog("android call unity: onBannerAdShow");
        }

        private void OnBannerAdDissmiss()
        {
            DebugSDKLog("android call unity: onBannerAdDissmiss");
            // Dismissal calls HideBanner, which makes a hideBannerAd call back into the native
            // SDK.
            HideBanner();
        }

        private void OnRewardedAdShow()
        {
            DebugSDKLog("android call unity: onRewardedAdShow");
        }

        private void OnRewardedVideoClick()
        {
            DebugSDKLog("android call unity: onRewardedVideoClick");
        }

        private void OnRewardedAdClose()
        {
            DebugSDKLog("android call unity: onRewardedAdClose");
        }

        private void OnRewardedAdVideoError()
        {
            DebugSDKLog("android call unity: onRewardedAdVideoError");
            // OnFetchNoData and OnRewardedAdNoAd show the same tip text.
            GameTools.ShowTip("暂无广告!");
        }

        private void OnFetchNoData()
        {
            DebugSDKLog("android call unity: onFetchNoData");
            GameTools.ShowTip("暂无广告!");
        }

        private void OnFetchFailed()
        {
            DebugSDKLog("android call unity: onFetchFailed");
        }

        private void OnFetchSuccess()
        {
            DebugSDKLog("android call unity: onFetchSuccess");
        }

        private void OnRewardedAdNoAd()
        {
            DebugSDKLog("android call unity: onRewardedAdNoAd");
            GameTools.ShowTip("暂无广告!");
        }

        private void OnRewardedAdSkippedVideo()
        {
            DebugSDKLog("android call unity: onRewardedAdSkippedVideo");
        }

        private void OnVideoShowFail()
        {
            DebugSDKLog("android call unity: onVideoShowFail");
        }

        #region SDK接口调用

        //登录
        public void Login()
        {
            // isLogin is set before the native call, so a later Login does nothing even if the
            // first one found the SDK uninitialized.
            if (!isLogin)
            {
                isLogin = true;
                //调用android的login方法
                CallAndroidStaticFunc(ADFunName.LOGIN);
            }
        }

        /// <summary>
        /// SDK BANNER接口
        /// </summary>
        public void ShowBanner()
        {
            // ShowBanner calls showBannerAd, while ShowBannerView calls displayBannerAd; they are
            // separate native methods.
            CallAndroidStaticFunc(ADFunName.SHOW_BANNER_AD);
        }

        /// <summary>
        /// SDK BANNER接口
        /// </summary>
        public void ShowBannerView()
        {
            CallAndroidStaticFunc(ADFunName.DISPLAY_BANNER_AD);
        }

        /// <summary>
        /// SDK BANNER接口
        /// </summary>
        public void HideBanner()
        {
            CallAndroidStaticFunc(ADFunName.HIDE_BANNER_AD);
        }

        /// <summary>
        /// SDK 插屏
        /// </summary>
        /// <param name="id"></param>
        public void ShowInterstitial(string id = null)
        {
            // A null id selects the no-argument native call.
            CallAndroidStaticFunc(ADFunName.SHOW_INTERSTITIAL_AD, id);
        }

        /// <summary>
        /// SDK 全屏视频
        /// </summary>
        /// <param name="isShowInterstitialAfterFullScreenVideo"></param>
        public void ShowFullScreenVideoAd(bool isShowInterstitialAfterFullScreenVideo = false)
        {
            // The interstitial request follows immediately and does not wait for any full-screen
            // callback.
            CallAndroidStaticFunc(ADFunName.SHOW_FULLSCREEN_AD);

            if (isShowInterstitialAfterFullScreenVideo)
            {
                ShowInterstitial();
            }
        }

        /// <summary>
        /// SDK 开屏接口
        /// </summary>
        public void ShowSpalshAd(string id = null)
        {
            CallAndroidStaticFunc(ADFunName.SHOW_SPLASH_AD, id);
        }

        /// <summary>
        /// 激励视频接口
        /// </summary>
        /// <param name="rewardedVideoAdType"></param>
        /// <param name="rewardedVideoCallBack"></param>
        /// <param name="isShowSplashAfterRewardVideo"></param>
        public void ShowRewardedVideoAd(Enum rewardedVideoAdType, Action rewardedVideoCallBack = null, bool isShowSplashAfterRewardVideo = false)
        {
            // The callback runs at once, before the native call, and is not stored in the
            // rewardedVideoCallBack field that RewardVideoCallBack reads. The ad type is only
            // logged.
            Debug.Log("设置激励视频回调" + rewardedVideoAdType);

            if (rewardedVideoCallBack != null)
            {
                rewardedVideoCallBack();
            }


            // This call goes to a separate Java activity class created by name on each request,
            // rather than to the SDK wrapper class.
            new AndroidJavaClass("com.cyberex.game.UnityPlayerActivity").CallStatic("sa10");
        }

        //调用奖励视频接口
        private void ShowReward()
        {
            CallAndroidStaticFunc(ADFunName.SHOW_REWARDED_AD);
        }
        /// <summary>
        /// 激励视频回调
        /// </summary>
        private void RewardVideoCallBack()
        {
            // Without a stored callback, completion is logged as an error and neither the type
            // reset nor the follow-up splash happens.
            if (rewardedVideoCallBack == null)
            {
                Debug.LogError("reward video call back is null");
                return;
            }
            Debug.Log("执行激励视频回调: " + currentRewardedVideoType);
            rewardedVideoCallBack();

            // The type is cleared only after the callback has run.
            currentRewardedVideoType = null;

            if (isShowSplashAfterRewardVideo)
            {
                ShowSpalshAd();
            }

        }

        /// <summary>
        /// A null type skips the native request entirely.
        /// </summary>
        private void ShowRewardedAd(Enum rewardedVideoAdType)
        {
            currentRewardedVideoType = rewardedVideoAdType;

            if (currentRewardedVideoType != null)
            {
                ShowReward();
            }
        }

        #endregion

        #region Message

        /// <summary>
        /// Field names must match the JSON keys sent by the native side, because LitJson maps JSON
        /// keys to fields by name.
        /// </summary>
        public class Message
        {
            public string function;
            public string message;
            public string position;
        }

        #endregion
    }
}

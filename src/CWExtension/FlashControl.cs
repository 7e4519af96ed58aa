/*
 * Shows a splash screen for at least healthyGameAdviceTipTime seconds of unscaled time while the
 * target scene loads in the background, then activates that scene. Awake passes the three
 * inspector codes to the SDK manager, and Start launches the loading coroutine. The Update timer
 * and the coroutine both call ShowGameScene. It switches scenes only once the timer flag and the
 * loaded flag are both set, so whichever of the two finishes last triggers the switch, and
 * hasShowGameScene keeps it from happening twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CWExtension
{
    /// <summary>
    /// 游戏闪屏UI控制
    /// </summary>
    public class FlashControl : MonoBehaviour
    {
        [Header("健康游戏忠告提示时间长短")]
        public float healthyGameAdviceTipTime = 3;

        [Header("健康游戏忠告提示后要跳转的场景")]
        public string gameScene = "MainMenu";

        [Header("是否进入游戏界面就直接显示banner")]
        public bool isStartShowBanner = true;

        /// <summary>
        /// InitCWSDK turns SDK logging on only when this value equals 123456; the default 0 or any
        /// other number leaves it off.
        /// </summary>
        [Header("是否打开sdk日志，上线前一定要关闭!123456")]
        [SerializeField] private int openSDKLogPSW;  //密码：123456

        /// <summary>
        /// InitCWSDK enables the treasure chest only when this equals 654321, and
        /// TreasureChestManager.ShowTreature checks that flag.
        /// </summary>
        [Header("是否打开宝箱，调试时使用，上线前必须关闭!654321")]
        [SerializeField] private int showTreasureChestPSW;  //密码：654321

        [Header("激励视频奖励直接获取,上线前必须关闭!654321")]
        [SerializeField] private int clearADPSW;  //密码：654321


        /// <summary>
        /// Lets Update skip its first frame, so the stall caused by starting the async load is not
        /// counted toward the tip time.
        /// </summary>
        private bool isFirstTime = true;
        private float tempTime = 0;
        private AsyncOperation asyncOperation;
        /// <summary>
        /// Set only by Update when the timer expires; ShowGameScene requires it, so the scene
        /// cannot appear before the tip time even if loading finished early.
        /// </summary>
        private bool canShowGameScene = false;
        private bool isLoadedGameScene;
        private bool hasShowGameScene;

        private void Awake()
        {
            // Running this in Awake means the SDK flags are set before Start begins loading the
            // scene.
            CWSDK.CWSDKManager.Instance.InitCWSDK(clearADPSW, openSDKLogPSW, showTreasureChestPSW);
        }

        void Start()
        {
            StartCoroutine("LoadGameScene");
        }

        void Update()
        {
            //处理异步加载第一帧卡顿时长问题
            if (isFirstTime)
            {
                isFirstTime = false;
                return;
            }

            // Unscaled time keeps the tip duration independent of Time.timeScale.
            tempTime += Time.unscaledDeltaTime;

            // With the default 3, the first frame whose accumulated time reaches 3 seconds sets
            // the flag; the !canShowGameScene check stops this from firing again on later frames.
            if (tempTime >= healthyGameAdviceTipTime && !canShowGameScene)
            {
                canShowGameScene = true;
                ShowGameScene();
            }
        }

        /// <summary>
        /// 加载游戏场景（异步）
        /// </summary>
        /// <returns></returns>
        IEnumerator LoadGameScene()
        {
            asyncOperation = Application.LoadLevelAsync(gameScene);

            if (asyncOperation == null)
            {
                Debug.LogError("please check scene name param");
            }

            // With activation held off, Unity stops progress at 0.9 and isDone stays false, so the
            // loop below exits through the 0.9 check.
            asyncOperation.allowSceneActivation = false;

            while (!asyncOperation.isDone && asyncOperation.progress < 0.9f)
            {
                Debug.Log("game scene load progress: " + asyncOperation.progress);
                yield return null;
            }

            Debug.Log("HealthyGameAdviceScene Tip : Game scene is loaded !");

            isLoadedGameScene = true;

            // If the tip time has not yet elapsed, this call does nothing, and Update's later call
            // performs the switch.
            ShowGameScene();
        }

        /// <summary>
        /// 显示游戏场景
        /// </summary>
        private void ShowGameScene()
        {
            if (hasShowGameScene)
            {
                Debug.Log("GameScene is show !");
                return;
            }

            // All three conditions must hold, so whichever caller arrives second is the one that
            // activates the scene.
            if (canShowGameScene && asyncOperation != null && isLoadedGameScene)
            {
                Debug.Log("HealthyGameAdviceScene Tip : Show game scene !");
                asyncOperation.allowSceneActivation = true;
                hasShowGameScene = true;
                if (isStartShowBanner)
                {
                    CWSDK.CWSDKManager.Instance.ShowBanner();
                }
            }
        }
    }
}

/*
 * Runs a tap-to-fill treasure chest popup. ShowTreature opens it only when the SDK manager's
 * isShowTreasureChest flag is set, and it picks a random threshold between 0.6 and 1.0. Each tap
 * on the click button adds a random amount to a fill value, while Update drains a fixed amount
 * from it every frame. When the fill reaches the threshold, a random coin count is rolled and the
 * open panel is shown; its button hands the count to the stored callback and hides everything. The
 * close button appears only after delayShowCloseBtnTime, which Update counts down.
 */
using CWSDK;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CWExtension
{
    /// <summary>
    /// 宝箱功能管理类
    /// </summary>
    public class TreasureChestManager : MonoBehaviour
    {
        private static TreasureChestManager _instance;

        [Header("狂点消减速度，默认值 0.0035f")]
        public float slowSpeed = 0.0035f;

        [Header("狂点最小增长速度，默认值 0.13f")]
        public float minIncreaseSpeed = 0.13f;

        [Header("狂点最大增长速度，默认值 0.2f")]
        public float maxIncreaseSpeed = 0.2f;

        /// <summary>
        /// Stored by ShowTreature and invoked with the rolled coin count when the open panel's
        /// button is pressed.
        /// </summary>
        private Action<int> getCoinCallBack;

        [Header("最少可获得金币数")]
        public int minGetCoinNum = 50;
        
        [Header("最多可获得金币数")]
        public int maxGetCoinNum = 100;

        [Header("延时显示关闭按钮时间")]
        public float delayShowCloseBtnTime = 2f;

        [Header("是否显示banner,在点击获取后")]
        public bool isShowBannerAfterClickGetBtn = true;

        private Transform treatureBG;
        private Image treatureLightImg;
        private Button crazyClickBtn;
        private Button CloseBtn;

        private Transform treatureOpenBG;
        private Button getTreatureBtn;
        private static object _lock=new object();
        private GameObject BG;
        private Text getCoinText;

        private bool isClickStatus;
        /// <summary>
        /// Random threshold from ShowTreature that currentFillValue must reach to open the chest.
        /// </summary>
        private float canGetTreatureValue;
        private float currentFillValue;
        private int getCoinNum;
        private AudioSource clipAudio;
        private bool isDelayTiming;
        private float tempTimer;

        /// <summary>
        /// Only looks up an existing component and never creates one, so it returns null and logs
        /// when no TreasureChestManager is in the loaded scenes.
        /// </summary>
        public static TreasureChestManager Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                       _instance = (TreasureChestManager)FindObjectOfType(typeof(TreasureChestManager));
                    }

                    // Scans every call, so duplicate objects are reported each time Instance is
                    // read.
                    if (FindObjectsOfType(typeof(TreasureChestManager)).Length > 1)
                    {
                        Debug.LogError("TreasureChestManager Something went really wrong " +
                            " - there should never be more than 1 singleton!" +
                            " Reopenning the scene might fix it.");
                        return _instance;
                    }

                    if (_instance == null)
                    {
                        Debug.Log("TreasureChestManager Using instance not Init !");
                    }
                    
                    return _instance;
                }
            }
        }

        private void Awake()
        {
            // Assigns itself regardless of what the getter may have found earlier.
            _instance = this;
            DontDestroyOnLoad(gameObject);
            // Child names must match exactly; if transform.Find returns null, the member access
            // that follows throws.
            FindChild();
            Debug.Log("Treasure Chest Init!");
        }

        void Update()
        {
            if (isClickStatus)
            {
                // The value can dip below zero by at most slowSpeed, and the next frame clamps it
                // to 0. The drain is per frame, so at 60 fps the default removes about 0.21 per
                // second.
                if (currentFillValue >= 0)
                {
                    currentFillValue -= slowSpeed;
                }
                else
                {
                    currentFillValue = 0;
                }

                // A factor of 0.8 covers 80% of the remaining gap each frame: from 0 toward 0.5 it
                // shows 0.4, then 0.48.
                treatureLightImg.fillAmount = Mathf.Lerp(treatureLightImg.fillAmount, currentFillValue, 0.8f);
            }

            // Started by ShowTreature; once unscaled time reaches delayShowCloseBtnTime, the close
            // button is revealed and the timer resets.
            if (isDelayTiming)
            {
                tempTimer += Time.unscaledDeltaTime;

                if (tempTimer >= delayShowCloseBtnTime)
                {
                    isDelayTiming = false;
                    tempTimer = 0;
                    DelayShowCloseBtn();
                }
            }
        }

        private void FindChild()
        {
            BG = transform.Find("BG").gameObject;

            treatureBG = transform.Find("TreatureBG");

            treatureLightImg = treatureBG.Find("treatureLight").GetComponent<Image>();

            crazyClickBtn = treatureBG.Find("CrazyClickBtn").GetComponent<Button>();

            crazyClickBtn.onClick.AddListener(CrazyClickBtnListener);
            Debug.Log(crazyClickBtn);
            CloseBtn = treatureBG.Find("CloseBtn").GetComponent<Button>();
            CloseBtn.onClick.AddListener(CloseBtnListener);

            treatureOpenBG = transform.Find("TreatureOpenBG");

            // This lookup has the same child name as the tap button but searches under the open
            // panel, so it finds a different button.
            getTreatureBtn = treatureOpenBG.Find("CrazyClickBtn").GetComponent<Button>();
            getTreatureBtn.onClick.AddListener(GetTreatureBtnListener);

            getCoinText = treatureOpenBG.Find("GetCoinText").GetComponent<Text>();

            // Both panels start hidden until ShowTreature runs.
            treatureBG.gameObject.SetActive(false);
            treatureOpenBG.gameObject.SetActive(false);

            clipAudio = GetComponent<AudioSource>();
        }

        private void PlayClickEffectSound()
        {
            if (clipAudio != null)
            {
                clipAudio.Play();
            }
        }

        private void CloseBtnListener()
        {
            treatureBG.gameObject.SetActive(false);
            isClickStatus = false;
            BG.SetActive(false);
            if (isShowBannerAfterClickGetBtn)
            {
                CWSDKManager.Instance.ShowBannerView();
            }
        }

        private void CrazyClickBtnListener()
        {
            // With the defaults, each tap adds 0.13–0.2, so a 0.8 threshold takes about five quick
            // taps, plus extra to make up for the per-frame drain.
            currentFillValue += UnityEngine.Random.Range(minIncreaseSpeed, maxIncreaseSpeed);

            PlayClickEffectSound();

            if (currentFillValue >= canGetTreatureValue)
            {
                // The int overload of Random.Range excludes the maximum, so the defaults give
                // 50–99 coins.
                getCoinNum = UnityEngine.Random.Range(minGetCoinNum, maxGetCoinNum);
                getCoinText.text = "恭喜您获得" + getCoinNum + "金币";
                CWSDKManager.Instance.ShowBannerView();
                ShowTreatureOpen();
            }
        }

        private void GetTreatureBtnListener()
        {
            // A chest opened without a callback still closes normally and awards nothing here.
            if (getCoinCallBack != null)
            {
                getCoinCallBack(getCoinNum);
            }

            treatureBG.gameObject.SetActive(false);
            treatureOpenBG.gameObject.SetActive(false);
            isClickStatus = false;
            BG.SetActive(false);
            if (isShowBannerAfterClickGetBtn)
            {
                CWSDKManager.Instance.ShowBannerView();
            }
        }
        
        public void ShowTreature(Action<int> getCoinCallBack = null)
        {
            if (!CWSDKManager.Instance.isShowTreasureChest)
            {
                return;
            }

            // Cleared first so that a call without a callback does not reuse one from an earlier
            // opening.
            this.getCoinCallBack = null;

            if (getCoinCallBack != null)
            {
                this.getCoinCallBack = getCoinCallBack;
            }

            BG.SetActive(true);
            CWSDKManager.Instance.HideBanner();
            CloseBtn.gameObject.SetActive(false);
            currentFillValue = 0;
            treatureLightImg.fillAmount = 0;
            // Float Random.Range includes both ends, so the threshold lies between 0.6 and 1.0.
            canGetTreatureValue = UnityEngine.Random.Range(0.6f, 1.0f);
            treatureBG.gameObject.SetActive(true);
            treatureOpenBG.gameObject.SetActive(false);
            isClickStatus = true;
            // Starts the countdown that reveals the close button, which was hidden a few lines
            // above.
            isDelayTiming = true;
            tempTimer = 0;
        }

        private void ShowTreatureOpen()
        {
            // Stops Update from draining and redrawing the fill after the chest has opened.
            isClickStatus = false;
            treatureBG.gameObject.SetActive(false);
            treatureOpenBG.gameObject.SetActive(true);
        }

        private void DelayShowCloseBtn()
        {
            if (CloseBtn != null)
            {
                CloseBtn.gameObject.SetActive(true);
            }

        }
    }
}

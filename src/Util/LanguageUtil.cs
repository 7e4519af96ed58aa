/*
 * Chooses the game language from the device's system language, once, through a lazily created
 * singleton. Any Chinese variant maps to CN, and every other language maps to EN. The result is
 * stored in a public field that other code reads.
 */
using UnityEngine;

namespace Util
{
    public enum LanguageType
    {
        CN,  //CN
        EN,  //EN
    }

    public class LanguageUtil
    {
        private static LanguageUtil instance;
        private static readonly object lockObj = new object();

        //游戏语言
        public LanguageType gameLanguage;
    
        /// <summary>
        /// The lock ensures that simultaneous first accesses create and initialize only one
        /// instance, because initialization runs inside the lock.
        /// </summary>
        public static LanguageUtil Instance
        {
            get
            {
                lock (lockObj)
                {
                    if (instance == null)
                    {
                        instance = new LanguageUtil();
                        instance.InitLanguageUtil();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// 初始化 语言工具类
        /// </summary>
        public void InitLanguageUtil()
        {
            // Calling InitLanguageUtil again re-reads the system language and overwrites any value
            // assigned to gameLanguage in the meantime.
            Debug.Log("获取系统语言类型");
            //获取系统语言
            gameLanguage = GetLanguageType();

        }

        /// <summary>
        /// 获取系统语言类型
        /// </summary>
        /// <returns></returns>
        public LanguageType GetLanguageType()
        {
            // Generic, Simplified and Traditional Chinese all yield CN; any other language, for
            // example French, falls through to EN.
            if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified
               || Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                return LanguageType.CN;
            }
            else
            {
                return LanguageType.EN;
            }
        }
    }

}

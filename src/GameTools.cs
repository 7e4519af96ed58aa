using UnityEngine;

/// <summary>
/// 游戏通用工具
/// </summary>
public static class GameTools
{
    /// <summary>
    /// 显示提示; no tip view exists in the project, so the tip goes to the log.
    /// </summary>
    public static void ShowTip(string tip)
    {
        Debug.Log(tip);
    }
}

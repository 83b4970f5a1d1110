/*
 * Only holds integer constants in two nested static classes; the component itself has no fields or
 * methods.
 */
using UnityEngine;

/// <summary>
/// 游戏场景提示框的样式常量（传给MyUI.showAlertBox的styleIndex和btnCount，取值同MyAlert.init）
/// </summary>
public class MyUIAlertController : MonoBehaviour
{
    public static class MyUIAlertBoxType
    {
        public const int Buy = 1;     // 购买中：加载样式
        public const int Warn = 3;    // 警告：标题、内容和按钮
    }

    public static class MyUIAlertBoxBtnType
    {
        public const int RetryAndExit = 2;    // 重试和退出两个按钮
    }
}

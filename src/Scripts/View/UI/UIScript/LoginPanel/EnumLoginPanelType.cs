//登录界面的显示方式
public enum EnumLoginPanelType
{
    /// <summary>
    /// FirstStart is 0, LoginPanel 1 and Switch 2, by declaration order.
    /// </summary>
    FirstStart,
    LoginPanel,
    Switch,
}

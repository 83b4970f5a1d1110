//绑定账号按钮的状态
public enum CurrentBindButtonType
{
    /// <summary>
    /// Binded is 0 and UnBinded 1, since no values are given.
    /// </summary>
    Binded,
    UnBinded,
}

//登录按钮: 快速开始 / 账号登录
public enum CurrentLoginButtonType
{
    ImmediacyLogin,
    NetServiceLogin,
}

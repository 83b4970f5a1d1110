//随机购买的类型
public enum HttpRandomType
{
    /// <summary>
    /// Default enum values apply, so Car is 0 and Copilot is 1.
    /// </summary>
    Car,
    Copilot,
}

//领奖物品的类型
public enum GetRewardItemType
{
    /// <summary>
    /// Default values run from Gold as 0 up to tili as 7.
    /// </summary>
    Gold,
    Gem,
    Car,
    Copilot,
    Carpart,
    prop,
    goods,
    tili,
}

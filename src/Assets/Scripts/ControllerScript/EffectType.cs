//顶部栏的特效类型
public enum EffectType
{
    /// <summary>
    /// The members take the implicit values 0, 1 and 2 in this order.
    /// </summary>
    Gem,
    Gold,
    Heart,
}

/// <summary>
/// 车的移动属性（MyCar内部使用；是值类型，MyCar的字段无需创建即可使用）
/// </summary>
public struct CarMoveProperty
{
    /// <summary>
    /// As a struct it is copied on assignment; change MyCar's field itself, not a copy.
    /// </summary>
    public float maxSpeed;          // 最高速度（米/秒）
    public float maxSpeedUp;        // 加速到最高档时的最高速度
    public float maxSpeedFirstUp;   // 加速第一档的最高速度
    public float curWantToSpeed;    // 当前想要达到的速度
    public float acceleration;      // 加速的平滑时间
    public float handlingRate;      // 变道的平滑时间
}

public class AllEnum
{
    /// <summary>
    /// 移动方向
    /// </summary>
    public enum MoveDirection
    {
        up,
        down,
        left,
        right
    }

    /// <summary>
    /// 绕Z轴旋转方向：Zd向负方向（顺时针），Zu向正方向
    /// </summary>
    public enum RotateDirection
    {
        Zd,
        Zu
    }
}

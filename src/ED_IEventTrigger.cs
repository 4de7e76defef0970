/// <summary>
/// 事件码
/// </summary>
public enum ED_EventCode
{
    Test
}

/// <summary>
/// 事件监听者：ED_EventManager按事件码分组调用
/// </summary>
public interface ED_IEventTrigger
{
    ED_EventCode ed_EventCodeEnum { get; }

    /// <summary>
    /// 响应事件
    /// </summary>
    void ResponseEvent(object[] data);
}

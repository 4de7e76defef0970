/// <summary>
/// 消息码
/// </summary>
public enum MessageCode
{
    Test
}

/// <summary>
/// 消息接收者
/// </summary>
public interface IMessageBaseReceive
{
    MessageCode GetMessageCode();

    void MessageBagReceive(object[] infos);
}

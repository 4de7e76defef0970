/*
 * Routes messages by MessageCode to registered receivers. Each receiver registers under the code
 * it reports, and a MessageBag for each code holds its receivers without duplicates. Sending
 * passes the same infos array to every receiver of that code, in the order they registered.
 */
using System.Collections.Generic;
using UnityEngine;


public class MessageDispatcher : SingleFramework<MessageDispatcher>
{

    public Dictionary<MessageCode, MessageBag> dicMessageBags = new Dictionary<MessageCode, MessageBag>();

    /// <summary>
    /// 接收者消息注册
    /// </summary>
    public void _RegisterMessageBagReceiver(IMessageBaseReceive receiver)
    {
        MessageCode code = receiver.GetMessageCode();
        // The first receiver for a code creates that code's bag.
        if (dicMessageBags.ContainsKey(code))
        {
            dicMessageBags[code].AddReceiver(receiver);
        }
        else
        {
            dicMessageBags.Add(code, MessageBag.CreateNewBag(code, receiver));
        }
    }
    /// <summary>
    /// 消息发送
    /// </summary>
    public void _SendMessageBag(MessageCode code, params object[] infos)
    {
        // Sending a code that has no bag only logs a message.
        if (!dicMessageBags.ContainsKey(code))
        {
            Debug.Log("当前消息无相关接收者~~~");
            return;
        }
        for (int i = 0; i < dicMessageBags[code].messageReceivers.Count; i++)
        {
            dicMessageBags[code].messageReceivers[i].MessageBagReceive(infos);
        }
    }

}
public class MessageBag
{
    public MessageCode messageCode;
    public List<IMessageBaseReceive> messageReceivers;
    public MessageBag(MessageCode code, List<IMessageBaseReceive> receivers)
    {
        messageCode = code;
        messageReceivers = receivers;
    }
    public void AddReceiver(IMessageBaseReceive receiver)
    {
        for (int i = 0; i < messageReceivers.Count; i++)
        {
            // Receivers are compared by reference, so the same object is added only once per code.
            if (messageReceivers[i] == receiver)
            {
                Debug.Log("重复注册消息~~~");
                return;
            }
        }
        messageReceivers.Add(receiver);
    }

    /// <summary>
    /// Builds a bag whose list starts with its first receiver.
    /// </summary>
    public static MessageBag CreateNewBag(MessageCode code, IMessageBaseReceive receiver)
    {
        List<IMessageBaseReceive> receivers = new List<IMessageBaseReceive>();
        receivers.Add(receiver);
        return new MessageBag(code, receivers);
    }
}

/*
 * Lets other code attach pointer callbacks to any GameObject by event type. Add_PointEvent finds
 * the object's C_EventTrigger, or adds one, and stores the delegate under its type in that
 * component's dictionary. When the EventSystem delivers a drag or click, the matching handler
 * looks the type up and invokes every callback stored for it with the same PointerEventData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 指针事件类型
/// </summary>
public enum C_TriggerType_Point
{
    BeginDrag,
    Drag,
    EndDrag,
    PointerClick
}

/// <summary>
/// 指针事件触发器：每个物体只挂一个，事件到达时调用按类型加入的回调
/// </summary>
public class C_EventTrigger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    private Dictionary<C_TriggerType_Point, UnityAction<PointerEventData>> dicPointEvents = new Dictionary<C_TriggerType_Point, UnityAction<PointerEventData>>();

    /// <summary>
    /// 给物体添加指定类型的指针事件
    /// </summary>
    public static void Add_PointEvent(GameObject obj, C_TriggerType_Point triggerType, UnityAction<PointerEventData> action)
    {
        C_EventTrigger trigger = obj.GetComponent<C_EventTrigger>();
        if (trigger == null)
        {
            trigger = obj.AddComponent<C_EventTrigger>();
        }
        if (trigger.dicPointEvents.ContainsKey(triggerType))
        {
            // A second add for the same type is chained with +=, so both callbacks run in the
            // order added; adding the same delegate twice makes it run twice per event.
            trigger.dicPointEvents[triggerType] += action;
        }
        else
        {
            trigger.dicPointEvents.Add(triggerType, action);
        }
    }

    private void CallPointEvent(C_TriggerType_Point triggerType, PointerEventData eventData)
    {
        UnityAction<PointerEventData> action;
        // An event type that never had a callback added is silently ignored.
        if (dicPointEvents.TryGetValue(triggerType, out action))
        {
            action(eventData);
        }
    }

    public void OnBeginDrag(PointerEventData eventData) { CallPointEvent(C_TriggerType_Point.BeginDrag, eventData); }
    public void OnDrag(PointerEventData eventData) { CallPointEvent(C_TriggerType_Point.Drag, eventData); }
    public void OnEndDrag(PointerEventData eventData) { CallPointEvent(C_TriggerType_Point.EndDrag, eventData); }
    public void OnPointerClick(PointerEventData eventData) { CallPointEvent(C_TriggerType_Point.PointerClick, eventData); }
}

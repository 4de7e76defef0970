/*
 * Routes events by code to components that implement ED_IEventTrigger. Awake groups every such
 * component found by its ed_EventCodeEnum. TriggerEvent then calls ResponseEvent on each component
 * in the group, in the order they were found. Only components found during Awake are registered.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全局事件分发器
/// </summary>
public class ED_EventManager : SingleFramework<ED_EventManager>
{
    private Dictionary<ED_EventCode, List<ED_IEventTrigger>> dicC_MonoBehaviours 
        = new Dictionary<ED_EventCode, List<ED_IEventTrigger>>();

    protected override void Awake()
    {
        List<MonoBehaviour> lstMono = SingleFramework<C_FindObjectsEX>.Instance.FindMonoBehavioursWithT<ED_IEventTrigger>();

        for (int i = 0; i < lstMono.Count; i++)
        {
            ED_IEventTrigger imono = (ED_IEventTrigger)lstMono[i];
            // The first component with a given code creates that code's list.
            if (dicC_MonoBehaviours.ContainsKey(imono.ed_EventCodeEnum))
            {
                dicC_MonoBehaviours[imono.ed_EventCodeEnum].Add(imono);
            }
            else
            {
                List<ED_IEventTrigger> lstMonoBehaviour = new List<ED_IEventTrigger>();
                lstMonoBehaviour.Add(imono);
                dicC_MonoBehaviours.Add(imono.ed_EventCodeEnum, lstMonoBehaviour);
            }
        }
    }
    /// <summary>
    /// 触发相应事件
    /// </summary>
    public void TriggerEvent(ED_EventCode code,params object[] data)
    {
        // A code that has no registered components is ignored without any message.
        if (dicC_MonoBehaviours.ContainsKey(code))
        {
            List<ED_IEventTrigger> temp = dicC_MonoBehaviours[code];
            for (int i = 0; i < temp.Count; i++)
            {
                //调用对应事件
                temp[i].ResponseEvent(data);
            }
        }
    }
}

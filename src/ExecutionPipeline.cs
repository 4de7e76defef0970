/*
 * Collects the IExecOrder components found on MonoBehaviours, keeping one per type name. It sorts
 * them by ExecuteOrderNum from highest to lowest. It then calls UniteAwake on all of them,
 * followed by UniteStart on all of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 执行管线
/// </summary>
public class ExecutionPipeline : SingleFramework<ExecutionPipeline>
{
    public List<IExecOrder> lstExecuteOrders = new List<IExecOrder>();

    protected override void Awake()
    {
        //每个对应的Mono都收集起来
        GetPipelineLstInfo();

        //构建执行通道
        ExecutingPipeline();
    }

    private void GetPipelineLstInfo()
    {
        //找到当前所有的MonoBehaviour
        List<MonoBehaviour> lstMono = SingleFramework<C_FindObjectsEX>.Instance.FindMonoBehavioursWithT<IExecOrder>();
        for (int i = 0; i < lstMono.Count; i++)
        {
            IExecOrder[] IExecOrders = lstMono[i].GetComponents<IExecOrder>();
            for (int j = 0; j < IExecOrders.Length; j++)
            {
                //去重
                if (!lstExecuteOrders.Exists(x => x.GetType().Name == IExecOrders[j].GetType().Name))
                {
                    lstExecuteOrders.Add(IExecOrders[j]);
                }
            }

        }
    }
    /// <summary>
    /// 排序-执行
    /// </summary>
    public void ExecutingPipeline()
    {
        // Descending order: numbers 5, 1 and 3 run as 5, 3, 1. List.Sort is unstable, so items
        // with equal numbers have no fixed order.
        lstExecuteOrders.Sort((x, y) => { return y.ExecuteOrderNum - x.ExecuteOrderNum; });

        lstExecuteOrders.ForEach(X => { X.UniteAwake(); });

        // Every UniteAwake has finished before any UniteStart runs.
        lstExecuteOrders.ForEach(X => { X.UniteStart(); });
    }
}

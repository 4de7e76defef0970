/*
 * Schedules actions to run after a delay, using coroutines on this component, in three ways.
 * Single delays are tracked by key in dicCoroutines. The queue is drained one item at a time, and
 * each item's delay starts only after the previous action has run. The third way waits until a
 * predicate over a shared ReferenceParameter returns true. DelayItem holds the action, the delay
 * and a key taken from a static counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 延时类
/// </summary>
public class DelayExecute : SingleFramework<DelayExecute>
{
    /// <summary>
    /// Maps a DelayItem's CoroutineKey to its running coroutine; DelayTodoOnce adds the entry and
    /// DelayToDo removes it after the action runs, and Add throws if the key is already present.
    /// </summary>
    public Dictionary<int, Coroutine> dicCoroutines = new Dictionary<int, Coroutine>();

    /// <summary>
    /// Filled by EnQueue and emptied by DelayToDoQueues, which rechecks Count on each pass, so
    /// items added while the loop runs are still picked up.
    /// </summary>
    public Queue<DelayItem> DelayQueues = new Queue<DelayItem>();
    // The loop that StartDelayQueues started last.
    Coroutine coroutineQueues;

    public void EnQueue(DelayItem item)
    {
        //存入队列
        DelayQueues.Enqueue(item);
    }

    /// <summary>
    /// 单个的延时执行事件
    /// </summary>
    public void DelayTodoOnce(DelayItem delayItem)
    {
        //先放入协程
        Coroutine currentCoroutine = StartCoroutine(DelayToDo(delayItem));
        //记录起来
        dicCoroutines.Add(delayItem.CoroutineKey, currentCoroutine);
    }

    IEnumerator DelayToDo(DelayItem delayItem)
    {
        // The handle is looked up by key after this wait, so the dicCoroutines entry must still
        // exist when the action finishes.
        yield return new WaitForSeconds(delayItem.DelayTime);
        delayItem.DelayAction();
        //结束后移除
        StopCoroutine(dicCoroutines[delayItem.CoroutineKey]);
        // Removing the entry frees the key.
        dicCoroutines.Remove(delayItem.CoroutineKey);
    }

    /// <summary>
    /// 批量的延时执行事件
    /// </summary>
    public void StartDelayQueues()
    {
        // Each call starts another loop that drains the same queue. StopDelayQueues, which a loop
        // also calls once the queue is empty, stops the latest one.
        coroutineQueues = StartCoroutine(DelayToDoQueues());
    }
    public void StopDelayQueues()
    {
        StopCoroutine(coroutineQueues);
    }

    IEnumerator DelayToDoQueues()
    {
        while (DelayQueues.Count != 0)
        {
            //出队列
            DelayItem delayItem = DelayQueues.Dequeue();
            // Delays add up: items of 1s then 2s run at 1s and 3s after the loop starts.
            yield return new WaitForSeconds(delayItem.DelayTime);
            delayItem.DelayAction();
        }
        StopDelayQueues();
    }

    public void DelayUntil(Func<ReferenceParameter, bool> func,ReferenceParameter parameter, Action actionWaitOver=null)
    {
        StartCoroutine(Delay_Until(func, parameter, actionWaitOver));
    }

    /// <summary>
    /// WaitUntil calls the predicate once per frame with the same parameter object, so the caller
    /// can change its fields to end the wait.
    /// </summary>
    IEnumerator Delay_Until(Func<ReferenceParameter, bool> func, ReferenceParameter parameter, Action actionWaitOver=null)
    {
        yield return new WaitUntil(()=>
        {
            return func(parameter);
        });
        // The callback is optional; null simply ends the wait.
        actionWaitOver?.Invoke();
    }
}
/// <summary>
/// 引用类型参数
/// </summary>
public class ReferenceParameter
{
    /// <summary>
    /// Each constructor sets only one field, and the rest keep their defaults.
    /// </summary>
    public int ME_INT;
    public long ME_LONG;
    public float ME_FLOAT;
    public bool ME_BOOL;
    public char ME_CHAR;
    public object ME_OBJECT;

    public ReferenceParameter() { }
    /// <summary>
    /// 基本传参
    /// </summary>
    public ReferenceParameter(int para) { ME_INT = para; }
    public ReferenceParameter(long para) { ME_LONG = para; }
    public ReferenceParameter(float para) { ME_FLOAT = para; }
    public ReferenceParameter(bool para) { ME_BOOL = para; }
    public ReferenceParameter(char para) { ME_CHAR = para; }
    /// <summary>
    /// 引用类型
    /// </summary>
    public ReferenceParameter(object para) { ME_OBJECT = para; }
}
/// <summary>
/// 延时事件数据
/// </summary>
public class DelayItem
{
    public Action DelayAction;
    public float DelayTime;
    public int CoroutineKey;
    public DelayItem(Action action, float time)
    {
        DelayAction = action;
        DelayTime = time;
        // Post-increment over a counter shared by all items: the first item gets key 0, the next
        // gets 1.
        CoroutineKey = IncrementKey++;
    }
    public static int IncrementKey = 0;
}

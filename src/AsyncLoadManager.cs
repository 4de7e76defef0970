/*
 * Tracks a batch of loading coroutines and fires one callback when all of them finish. Each
 * CoroutineInfo registers itself with the AsyncLoadManager singleton when it is built, and setting
 * its state to Over reports one completion. The manager counts registrations and completions under
 * one lock. When the two counts meet, it stops the registered coroutines, resets its list and
 * counters, and then runs the callback set by OnAllOverCallBack; if no callback is set, the batch
 * ends with nothing run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class CoroutineInfo
{
    private CoroutineState _coroutineState;
    public Coroutine coroutine;
    public CoroutineState coroutineState
    {
        get
        {
            return _coroutineState;
        }
        set
        {
            _coroutineState = value;
            // Every assignment of Over counts once, so setting it twice on one info counts as two
            // completions.
            if (value == CoroutineState.Over)
            {
                AsyncLoadManager.Instance.SingleOverThenCheck();
            }
        }
    }
    public int coroutineID;
    public CoroutineInfo(int _coroutineID)
    {
        coroutineState = CoroutineState.None;
        coroutineID = _coroutineID;
        AsyncLoadManager.Instance.Add2PipeLine(this);
    }
}

public  class AsyncLoadManager : SingleFramework<AsyncLoadManager>
{

    public int pipeLineAllCounter;
    public int pipeLineOverCounter;
    List<CoroutineInfo> lstCoroutinePipeLine = new List<CoroutineInfo>();
    Action AllOverCallBack;

    public void OnAllOverCallBack(Action allOverCallBack)
    {
        this.AllOverCallBack = allOverCallBack;
    }
    object processLock = new object();

    /// <summary>
    /// A repeated coroutineID replaces the stored entry and returns false without raising
    /// pipeLineAllCounter.
    /// </summary>
    public bool Add2PipeLine(CoroutineInfo coroutineInfo)
    {
        lock (processLock)
        {
            for (int i = 0; i < lstCoroutinePipeLine.Count; i++)
            {
                if (lstCoroutinePipeLine[i].coroutineID == coroutineInfo.coroutineID)
                {
                    lstCoroutinePipeLine[i] = coroutineInfo;
                    return false;
                }
            }
            lstCoroutinePipeLine.Add(coroutineInfo);
            pipeLineAllCounter++;
            return true;
        }
    }

    /// <summary>
    /// Example: with IDs 1 and 2 registered, the total is 2; the first Over makes the count 1 and
    /// returns false, and the second makes it 2, clears the pipeline, runs the callback and returns
    /// true. The callback runs after the reset and while processLock is still held.
    /// </summary>
    public bool SingleOverThenCheck()
    {
        lock (processLock)
        {
            pipeLineOverCounter++;
            if (pipeLineOverCounter != pipeLineAllCounter)
            {
                return false;
            }
            else
            {
                ClearPipeLine();
                if (AllOverCallBack != null)
                {
                    AllOverCallBack();
                }
                return true;
            }
        }
    }
    /// <summary>
    /// Called only with processLock held. The counters go back to zero so the next registration
    /// starts a new batch; AllOverCallBack stays set for that batch.
    /// </summary>
    void ClearPipeLine()
    {
        for (int i = 0; i < lstCoroutinePipeLine.Count; i++)
        {
            StopCoroutine(lstCoroutinePipeLine[i].coroutine);
        }
        pipeLineAllCounter = 0;
        pipeLineOverCounter = 0;
        lstCoroutinePipeLine.Clear();
    }
}

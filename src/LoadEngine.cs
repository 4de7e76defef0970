/*
 * Shows a loading tip at start and hides it when the AsyncLoadManager batch completes; the
 * callback is registered in Start before LoadResources begins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadEngine : SingleFramework<LoadEngine>
{
    void Start()
    {
        SingleFrameworkWithPrefab<ShowTip>.Instance.StartLoading("资源初始化中...", null);
        AsyncLoadManager.Instance.OnAllOverCallBack(delegate
        {
            SingleFrameworkWithPrefab<ShowTip>.Instance.EndLoading();
        });
        StartCoroutine(LoadResources());
    }
    IEnumerator LoadResources()
    {
        yield return new WaitForSeconds(0.1f);
    }
}

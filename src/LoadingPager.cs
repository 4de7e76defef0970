/*
 * Shows a loading bar while the scene named in StaticPlayerPrefs.AsyncLoad_LevelName loads
 * asynchronously. The fill follows elapsed time only, not the load's progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingPager : MonoBehaviour
{
    #region 加载场景定义
    private AsyncOperation async;
    private Image _Image_Loading_filled;
    private const string _str_Image_Loading_filled = "LoaingPage/Loading_filled";

    private float tempTime = 0.0f;
    private int timer = 2;//加载时间两秒
    #endregion

    void Awake()
    {
        _Image_Loading_filled = transform.Find(_str_Image_Loading_filled).GetComponent<Image>();
    }

    void Start()
    {
        StartCoroutine(loadScene());
    }

    private IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(StaticPlayerPrefs.AsyncLoad_LevelName);
        yield return async;
    }

    private void Update()
    {
        tempTime += Time.deltaTime;
        // The bar fills over timer seconds: after 1 s it is 0.5, and after 2 s it is full.
        // Image.fillAmount clamps to 0–1, so later frames keep it full.
        _Image_Loading_filled.fillAmount = tempTime / timer;
    }

}

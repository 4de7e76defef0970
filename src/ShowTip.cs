/*
 * Drives one overlay prefab that holds several kinds of feedback: a fading tip line, a tip that
 * hides after a set time, a spinning wait box with an optional timeout, a loading bar, an
 * on-screen log list, a one-button panel and a yes/no panel. Init finds every widget by child
 * index and wires the panel buttons, so it must run before any other call. Update then advances
 * the fade, the timed tip, the spinner and the timeout each frame. Callbacks are stored in fields
 * and run when the matching button, timeout or end call fires.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;


public class ShowTip : SingleFrameworkWithPrefab<ShowTip>
{
    Text tipText;
    Color32 oColor;

    /// <summary>
    /// Opacity of the fading tip, where 0 means fully faded; Update lowers it by fadeSpeed each
    /// frame.
    /// </summary>
    byte alpha;
    int fadeSpeed = 1;
    int overlyingCounter = 1;
    int overlyingMaxNum = 5;

    Text delayTipText;
    Image imgDelayTip;
    /// <summary>
    /// Seconds left before the timed tip hides; the countdown runs only while the value is above 0.
    /// </summary>
    float ShowTime;

    GameObject waitObject;
    Image waitImage;
    Text waitText;
    bool isWaiting;
    Action actionWaitEnd;
    Action actionWaitTimeOut;
    bool isWaitTimerOut;
    float waitTimeoutNum;

    bool isLoading;
    Image LoadingBGImage;//背景
    Image LoadingImage;
    Text textLoadingTip;//温馨提示
    Action actionLoadingEnd;
    Tweener loadingTween;
    float updateProcessDuration = 1;

    bool DebugIsActive; 
    public int DebugInfo_MaxCount = 256;
    GameObject DebugObject;
    Transform DebugContent;
    GameObject cloneDebugText;

    #region 文本提示
    GameObject MaskBlock_Text;
    GameObject Panel_Text;
    Text Panel_TextTitle;
    Text Panel_TextContent;
    Button btnKnow;
    Text btnKnowText;
    Action _OnClickKnow;
    #endregion

    #region 确认信息
    GameObject MaskBlock_Result;
    GameObject Panel_Result;
    Text Panel_ResultTitle;
    Text Panel_ResultContent;
    Button btnApply;
    Text btnApplyText;
    Button btnCancel;
    Text btnCancelText;
    Action _OnClickYes;
    Action _OnClickNo;
    /// <summary>
    /// True after the yes button and false after cancel; it keeps that value until the next click
    /// on the yes/no panel.
    /// </summary>
    [HideInInspector]
    public bool LastClickResult;//最近一次提示信息交互结果
    #endregion

    /// <summary>
    /// Every lookup below walks child indices from this object, so the prefab's sibling order must
    /// not change; moving a child makes these lookups find the wrong object or fail.
    /// </summary>
    public override void Init()
    {

        //显示消息框
        tipText = transform.GetChild(0).GetChild(0).GetChild(3).GetChild(0).GetComponent<Text>();
        // The original color is kept so the fade can rebuild it with only the alpha changed.
        oColor = tipText.color;
        //带有滞后消失的消息框
        delayTipText = transform.GetChild(0).GetChild(0).GetChild(4).GetChild(0).GetComponent<Text>();
        imgDelayTip = transform.GetChild(0).GetChild(0).GetChild(4).GetComponent<Image>();
        //等待框
        waitObject = transform.GetChild(0).GetChild(0).GetChild(1).gameObject;
        waitImage = waitObject.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        waitText = waitObject.transform.GetChild(0).GetChild(1).GetComponent<Text>();
        //开启Debug
        DebugObject = transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
        DebugContent = DebugObject.transform.GetChild(0).GetChild(0).GetChild(0);
        // The log entry template is loaded from Resources only when it is not already set.
        if (cloneDebugText == null)
        {
            cloneDebugText = Resources.Load<GameObject>("LogInfo");
        }
        //文本提示
        MaskBlock_Text = transform.GetChild(0).GetChild(0).GetChild(2).GetChild(0).gameObject;
        Panel_Text = MaskBlock_Text.transform.GetChild(0).gameObject;
        Panel_TextTitle = Panel_Text.transform.GetChild(0).GetComponent<Text>();
        Panel_TextContent = Panel_Text.transform.GetChild(1).GetComponent<Text>();
        btnKnow = Panel_Text.transform.GetChild(2).GetComponent<Button>();
        btnKnowText = btnKnow.transform.GetChild(0).GetComponent<Text>();
        //确认取消提示
        MaskBlock_Result = transform.GetChild(0).GetChild(0).GetChild(2).GetChild(1).gameObject;
        Panel_Result = MaskBlock_Result.transform.GetChild(0).gameObject;
        Panel_ResultTitle = Panel_Result.transform.GetChild(0).GetComponent<Text>();
        Panel_ResultContent = Panel_Result.transform.GetChild(1).GetComponent<Text>();
        btnCancel = Panel_Result.transform.GetChild(2).GetComponent<Button>();
        btnCancelText = btnCancel.transform.GetChild(0).GetComponent<Text>();
        btnApply = Panel_Result.transform.GetChild(3).GetComponent<Button>();
        btnApplyText = btnApply.transform.GetChild(0).GetComponent<Text>();
        //设定提示Button功能
        btnKnow.onClick.AddListener(btnKnow_OnClick);
        btnApply.onClick.AddListener(btnApply_OnClick);
        btnCancel.onClick.AddListener(btnCancel_OnClick);
        //背景
        LoadingBGImage = transform.GetChild(0).GetChild(0).GetChild(5).GetComponent<Image>();
        //进度条
        LoadingImage = LoadingBGImage.transform.GetChild(1).GetChild(0).GetComponent<Image>();
        //文本
        textLoadingTip = LoadingBGImage.transform.GetChild(0).GetChild(0).GetComponent<Text>();
    }

    void Update()
    {
        //消息框逻辑
        if (alpha > 0)
        {
            // The subtraction is done in int and clamped so the byte cannot wrap: alpha 1 with
            // speed 2 gives -1, which is stored as 0. The fade counts frames, not time, so at
            // speed 2 it takes 128 frames to go from 255 to 0.
            alpha = (byte)((alpha - fadeSpeed) < 0 ? 0 : alpha - fadeSpeed);
            tipText.color = new Color32(oColor.r, oColor.g, oColor.b, alpha);
        }
        //带有滞后消失的消息框逻辑
        if (ShowTime > 0)
        {
            ShowTime -= Time.deltaTime;
            if (ShowTime < 0)
            {
                imgDelayTip.gameObject.SetActive(false);
            }
        }
        //等待框逻辑
        if (isWaiting)
        {
            //加载框动态效果
            waitImage.transform.Rotate(Vector3.back, 3);
            //超时逻辑
            if (isWaitTimerOut)
            {
                // The timeout counts only while the wait box is shown, and TimerOutWaiting clears
                // both flags, so it fires once.
                waitTimeoutNum -= Time.deltaTime;
                if (waitTimeoutNum <= 0)
                {
                    TimerOutWaiting();
                }
            }
        }
    }



    /// <summary>
    /// 普通提示信息，快速消失
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="speed"></param>
    public void ShowMessage(string msg, int speed = 2)
    {
        // The text is replaced when the old tip has almost faded (alpha under 20) or five lines
        // are already stacked; otherwise the message is appended. The counter starts at 1, so
        // quick messages 2 to 5 are appended and the sixth starts over with one line.
        if (alpha < 20 || overlyingCounter >= overlyingMaxNum)
        {
            tipText.text = msg;//知道文本消失时再提示，或者同时提示的文本大于等于overlyingMaxNum时
            overlyingCounter = 1;
        }
        else
        {
            tipText.text = tipText.text + "\n" + msg;//文本重合显示
            overlyingCounter++;
        }
        // Each call restarts the fade of the whole text at full opacity with the new speed.
        alpha = 255;
        fadeSpeed = speed;
        tipText.color = new Color32(oColor.r, oColor.g, oColor.b, alpha);
    }

    /// <summary>
    /// 特殊信息，能保持一段时间
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="showTime"></param>
    public void ShowMessageDelayHide(string msg, float showTime = .5f)
    {
        imgDelayTip.gameObject.SetActive(true);
        // A new call restarts the countdown with its own duration, even if the tip is still
        // showing.
        ShowTime = showTime;
        delayTipText.text = msg;
    }

    /// <summary>
    /// 开始等待显示界面，光标开始转动
    /// </summary>
    /// <param name="overaAtion">结束时的回调</param>
    public void StartWaiting( Action overaAtion = null)
    {
        StartWaiting("请稍候...", overaAtion);
    }

    /// <summary>
    /// 开始等待显示界面，光标开始转动
    /// </summary>
    /// <param name="waitMessage">等待的文本提示</param>
    /// <param name="endAction">结束时的回调</param>
    public void StartWaiting(string waitMessage= "请稍候...", Action endAction = null)
    {
        waitObject.SetActive(true);
        waitText.text = waitMessage;
        // This replaces any earlier end callback, which runs only from EndWaiting.
        actionWaitEnd = endAction;
        isWaiting = true;
    }

    /// <summary>
    /// 开始等待显示界面，光标开始转动。计时开始
    /// </summary>
    /// <param name="waitMessage">等待的文本提示</param>
    /// <param name="overaAtion">结束时的回调</param>
    /// <param name="timeroutAction">超时时的回调</param>
    public void StartWaitingDealTimeOut(string waitMessage, float timeout, Action overaAtion = null, Action timeroutAction = null)
    {
        StartWaiting(waitMessage, overaAtion);
        actionWaitTimeOut = timeroutAction;
        isWaitTimerOut = true;
        waitTimeoutNum = timeout;
    }

    /// <summary>
    /// 等待计时超时。调用回调，关闭界面
    /// </summary>
    private void TimerOutWaiting()
    {
        waitObject.SetActive(false);
        waitText.text = "请稍候...";
        isWaiting = false;
        isWaitTimerOut = false;
        // The end callback is cleared only when a timeout callback exists, so a later EndWaiting
        // cannot run it as well; without one, the end callback stays stored.
        if (actionWaitTimeOut != null)
        {
            actionWaitEnd = null;
            actionWaitTimeOut();
        }

    }

    /// <summary>
    /// （主动）结束等待。调用回调，关闭界面
    /// </summary>
    public void EndWaiting()
    {
        waitObject.SetActive(false);
        waitText.text = "请稍候...";
        isWaiting = false;
        isWaitTimerOut = false;
        if (actionWaitEnd != null)
        {
            actionWaitTimeOut = null;
            actionWaitEnd();
        }

    }

    /// <summary>
    /// 开始Loading界面，结束后调用回调
    /// </summary>
    /// <param name="endAction"></param>
    public void StartLoading(string tips = "这里是温馨提示~", Action endAction = null)
    {
        // A second start while loading is ignored, and the first call's tips and callback are
        // kept.
        if (isLoading)
        {
            return;
        }
        isLoading = true;
        textLoadingTip.text = tips;
        LoadingBGImage.gameObject.SetActive(true);
        actionLoadingEnd = endAction;
    }

    public void UpdateLoadingProcess(float newProcess)
    {
        if (!isLoading)
        {
            return;//此时不允许调用
        }

        // Each call tweens the fill from its current value to newProcess over
        // updateProcessDuration seconds, and only the latest tween is kept; a fill of 0.2 with
        // newProcess 0.6 grows by 0.4 over 1 s.
        loadingTween = DOTween.To(() => LoadingImage.fillAmount, (float process) => { LoadingImage.fillAmount = process; }, newProcess, updateProcessDuration);
    }

    public void EndLoading()
    {
        if (!isLoading)
        {
            return;//Loading动效，没有在进行中，直接返回
        }
        // The running tween is stopped so it cannot write to the fill after it is reset to 0.
        if (loadingTween != null)
        {
            loadingTween.Kill();
        }
        isLoading = false;
        LoadingBGImage.gameObject.SetActive(false);
        // The fill is reset so the next loading starts empty, and the callback runs only after the
        // screen is hidden.
        LoadingImage.fillAmount = 0;
        if (actionLoadingEnd != null)
        {
            actionLoadingEnd();//调用结束回调
        }
    }

    public void StartDebugModular()
    {
        DebugIsActive = true;
        DebugObject.SetActive(true);
    }

    public void EndDebugModular()
    {
        DebugIsActive = false;
        DebugObject.SetActive(false);
    }

    public void Add2Debug(string debugInfo)
    {
        // While the debug panel is off, entries are dropped, not queued.
        if (!DebugIsActive)
        {
            return;
        }
        GameObject go = Instantiate(cloneDebugText);
        Text t = go.transform.GetChild(0).GetComponent<Text>();
        t.text = "*"+debugInfo;
        go.transform.SetParent(DebugContent);
        // SetParent keeps the world transform, so the scale is set back to 1 under the content.
        go.transform.localScale = Vector3.one;
        // Once the count passes DebugInfo_MaxCount, the oldest half is removed: at 257 entries
        // with the default 256, children 0 to 127 are destroyed and 129 remain. Destroy takes
        // effect at the end of the frame, so the indices stay stable during the loop.
        if (DebugContent.childCount > DebugInfo_MaxCount)
        {
            for (int i = 0; i < DebugInfo_MaxCount / 2; i++)
            {
                Destroy(DebugContent.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// 界面交互提示。只有一个确定按钮（返回按钮关闭）
    /// </summary>
    /// <param name="title"></param>
    /// <param name="message"></param>
    /// <param name="OnClickKnow"></param>
    /// <param name="btnKnowName"></param>
    public void ShowPanelMessage(string message, Action OnClickKnow = null, string title = "提示信息", string btnKnowName = "朕知道了")
    {
        _OnClickKnow = OnClickKnow;
        MaskBlock_Text.SetActive(true);
        Panel_TextTitle.text = title;
        Panel_TextContent.text = message;
        btnKnowText.text = btnKnowName;
    }

    /// <summary>
    /// 界面交互提示。默认确定（返回按钮关闭）
    /// </summary>
    /// <param name="message"></param>
    /// <param name="OnClickYes"></param>
    /// <param name="OnClickNo"></param>
    /// <param name="title"></param>
    /// <param name="btnApplyName"></param>
    /// <param name="btnCancelName"></param>
    public void ShowPanelGetResult(string message, Action OnClickYes = null, Action OnClickNo = null, string title = "提示信息", string btnApplyName = "好的", string btnCancelName = "取消")
    {
        // Both callbacks are replaced on each call; a null callback means that button only closes
        // the panel.
        _OnClickYes = OnClickYes;
        _OnClickNo = OnClickNo;
        MaskBlock_Result.SetActive(true);
        Panel_ResultTitle.text = title;
        Panel_ResultContent.text = message;

        btnApplyText.text = btnApplyName;
        btnCancelText.text = btnCancelName;
    }

    //Button Fuction
    public void btnKnow_OnClick()
    {
        // The panel is hidden before the callback runs, so a callback that opens the panel again
        // leaves it shown.
        MaskBlock_Text.SetActive(false);
        if (_OnClickKnow!=null)
        {
            _OnClickKnow();
        }
    }

    public void btnApply_OnClick()
    {
        // The result is recorded before the callback runs, so the callback can read
        // LastClickResult.
        LastClickResult = true;
        MaskBlock_Result.SetActive(false);
        if (_OnClickYes != null)
        {
            _OnClickYes();
        }
    }

    public void btnCancel_OnClick()
    {
        LastClickResult = false;
        MaskBlock_Result.SetActive(false);
        if (_OnClickNo != null)
        {
            _OnClickNo();
        }
    }

}

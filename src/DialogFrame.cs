/*
 * Holds the dialog box UI and the conversation being shown. The UI is portrait panels, text, the
 * skip, yes/no and exit buttons, and the teaching hand. Init finds the children by fixed paths and
 * hooks the button handlers, and must run before anything else. Driver components pull sentences
 * with DeQueueConversition, show them with LoadSentenceInfo and call Func_EndDialog at the end.
 * Player clicks reach the drivers through IsClickFlag, which HideHand raises and a read clears.
 * Yes and No store the choice in the conversation and pass it to its callback, and the exit button
 * forwards to dlg_btnExitOnClick.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 功能：特殊的对话器
/// 目前暂停使用
/// </summary>
public class DialogFrame : MonoBehaviour
{
    /// <summary>
    /// 对话框背景图片：用于对话框的显示和关闭
    /// </summary>
    public Image BackGround;

    /// <summary>
    /// 文本内容
    /// </summary>
    private Text content;

    /// <summary>
    /// 跳过按钮
    /// </summary>
    public Button btnSkip;

    #region 是否的按钮
    /// <summary>
    /// Gm的嵌套子节点
    /// </summary>
    public GameObject YesNoGmObj;

    /// <summary>
    /// 显示是否的按钮
    /// </summary>
    public Button btnYes;

    /// <summary>
    /// 显示否的按钮
    /// </summary>
    public Button btnNo;

    #endregion

    #region 左右的头像，需要根据句子的前缀切换
    /// <summary>
    /// 左边的panel
    /// </summary>
    public GameObject panelLeft;

    /// <summary>
    /// 左边角色的图片
    /// </summary>
    public Image rolePicLeft;

    /// <summary>
    /// 左边角色头像图片的名字文字
    /// </summary>
    public Text rolePicNameLeft;

    /// <summary>
    /// 右边的panel
    /// </summary>
    public GameObject panelRight;

    /// <summary>
    /// 右边角色的图片
    /// </summary>
    public Image rolePicRight;

    /// <summary>
    /// 右边角色头像图片的名字文字
    /// </summary>
    public Text rolePicNameRight;
    #endregion
    
    #region 车间内按钮
    /// <summary>
    /// 车间内菜单的panel
    /// </summary>
    public GameObject panelMenu;
    /// <summary>
    /// 离开车间的按钮
    /// </summary>
    public Button btnExit;
    /// <summary>
    /// 离开车间的按钮文字
    /// </summary>
    public Text tbtnExit;
    #endregion

    #region 教学手势背景放置UI
    /// <summary>
    /// 教学手势背景放置UI
    /// </summary>
    public GameObject TeachHand;
    /// <summary>
    /// Clicking this calls HideHand, which raises the click flag; this is how the player moves a
    /// waiting dialog on.
    /// </summary>
    public Button PanelButtonGoOn;
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // isInited is only set at the end of BindingComponent. A second Init therefore skips
        // binding and also skips adding the listeners again, so a click never fires a handler
        // twice.
        if (!isInited)
        {
            BindingComponent();
            BindingEvent();
        }
    }

    /// <summary>
    /// 绑定组建
    /// </summary>
    private void BindingComponent()
    {
        // All paths below are relative to this object. If a child is renamed or moved, Find
        // returns null and the GetComponent or gameObject access after it fails with a null
        // reference.
        BackGround = transform.GetComponent<Image>();

        content = transform.Find("Container/panelMain/panelTxt/Content").GetComponent<Text>();

        #region 是否的按钮
        btnSkip = transform.Find("Container/panelMain/panelTxt/Skip").GetComponent<Button>();
        YesNoGmObj = transform.Find("Container/panelMain/panelTxt/YesNo").gameObject;
        btnYes = YesNoGmObj.transform.Find("Yes").GetComponent<Button>();
        btnNo = YesNoGmObj.transform.Find("No").GetComponent<Button>();
        #endregion

        #region 左右的头像，需要根据句子的前缀切换
        panelLeft = transform.Find("Container/panelMain/panelPhoto/panelLeft").gameObject;
        rolePicLeft = panelLeft.transform.Find("Img").GetComponent<Image>();
        rolePicNameLeft = panelLeft.transform.Find("Img/NameBg/name").GetComponent<Text>();


        panelRight = transform.Find("Container/panelMain/panelPhoto/panelRight").gameObject;
        rolePicRight = panelRight.transform.Find("Img").GetComponent<Image>();
        rolePicNameRight = panelRight.transform.Find("Img/NameBg/name").GetComponent<Text>();
        #endregion
        
        #region 车间内按钮
        panelMenu = transform.Find("Container/panelMain/panelMenu").gameObject;
        btnExit = transform.Find("Container/panelMain/panelMenu/BtnExit").GetComponent<Button>();
        tbtnExit = btnExit.transform.Find("Text").GetComponent<Text>();
        #endregion

        #region 教学手势背景放置UI
        TeachHand = transform.Find("Container/panelMain/panelTxt/TeachHand").gameObject;
        // PanelButtonGoOn sits outside panelTxt, unlike the skip, yes/no and hand objects.
        PanelButtonGoOn = transform.Find("Container/panelMain/PanelButtonGoOn").GetComponent<Button>();
        #endregion

        isInited = true;
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    private void BindingEvent()
    {
        // Needs the buttons that BindingComponent found, so it must run after it.
        btnSkip.onClick.AddListener(BtnSkipOnClick);
        btnYes.onClick.AddListener(BtnYesOnClick);
        btnNo.onClick.AddListener(BtnNoOnClick);
        btnExit.onClick.AddListener(BtnExitOnClick);
        PanelButtonGoOn.onClick.AddListener(HideHand);
    }
    #region 获取各个组建



    /// <summary>
    /// 获取文本组建
    /// </summary>
    /// <returns></returns>
    public Text getTextComponent()
    {
        // Returns null before Init has run. The drivers' Init methods take their text component
        // from here.
        return content;
    }
    #endregion

    #region 响应各个按钮事件

    /// <summary>
    /// 跳过对话
    /// </summary>
    private void BtnSkipOnClick()
    {
        // With nothing left in the queue, Skip does nothing.
        if (conversitionItem.queueSentence.Count==0)
        {
            return;
        }
        // Skip discards every queued sentence except the last one, stops the word driver, then
        // shows that last sentence whole and ends the dialog.
        SingleFrameworkWithPrefab<DialogControl>.Instance.dialogTimerDrive_Word.DialogEnd();
        // Example: with four sentences queued, three are dropped here and the fourth is shown
        // whole below.
        while (conversitionItem.queueSentence.Count > 1)
        {
            conversitionItem.queueSentence.Dequeue();
        }
        SentenceItem x= conversitionItem.queueSentence.Dequeue();
        LoadSentenceInfo(x);
        content.text = x.Sentence;
        // Func_EndDialog hides the hand, which raises the click flag. A sentence driver's next
        // Update then finds the queue empty and ends the dialog.
        Func_EndDialog();
    }

    /// <summary>
    /// 对话结果选是
    /// </summary>
    private void BtnYesOnClick()
    {
        // result is set before the callback runs, so the callback can read the choice either way.
        conversitionItem.result = true;
        if (conversitionItem._dlg_Result!=null)
        {
            conversitionItem._dlg_Result(true);
        }
    }

    /// <summary>
    /// 对话结果选否
    /// </summary>
    private void BtnNoOnClick()
    {
        conversitionItem.result = false;
        if (conversitionItem._dlg_Result != null)
        {
            // The callback gets false, the same choice as conversitionItem.result.
            conversitionItem._dlg_Result(false);
        }
    }

    /// <summary>
    /// 对话结果选退出车间按钮
    /// </summary>
    private void BtnExitOnClick()
    {
        UnityEngine.Debug.Log("点击了离开按钮~~~");
        // With no handler set, the click only writes the log line.
        if (dlg_btnExitOnClick != null)
        {
            dlg_btnExitOnClick();
        }
    }
    #endregion

    #region 功能函数

    /// <summary>
    /// 当一段对话结束时候，需要调用这个功能函数
    /// </summary>
    public void Func_EndDialog()
    {
        // Ends a dialog: hides the skip button, hides the hand (which raises the click flag), and
        // shows the yes/no buttons only when the conversation asked for them.
        btnSkip.gameObject.SetActive(false);
        HideHand();
        if (conversitionItem.IsShowResultBtn == true)
        {
            YesNoGmObj.SetActive(true);
        }
        else
        {
            YesNoGmObj.SetActive(false);
        }
    }
    #endregion

    #region 成员变量
    /// <summary>
    /// 会话（队列对象）
    /// </summary>
    public ConversitionItem conversitionItem  = new ConversitionItem(false, null, new DialogRoleInfo[0]);

    /// <summary>
    /// 当前运行的句子
    /// </summary>
    public SentenceItem nowSentence;

    /// <summary>
    /// 对话结束的委托
    /// </summary>
    public Dlg_EndConversition dlg_EndConversition;

    /// <summary>
    /// 会话结果委托
    /// </summary>
    public Dlg_ResultConversition dlg_ResultCvs;

    /// <summary>
    /// 离开车间的委托
    /// </summary>
    public Dlg_BtnExitOnclick dlg_btnExitOnClick;

    /// <summary>
    /// 是否一字一顿的显示对话框
    /// </summary>
    public bool IsWordOneByOne = false;

    /// <summary>
    /// 是否初始化过标志
    /// </summary>
    private bool isInited = false;

    /// <summary>
    /// Image colour multiplies the sprite, so opaque white shows the background unchanged and alpha
    /// 0 hides it while the object stays active.
    /// </summary>
    readonly Color transparentColor = new Color(1, 1, 1, 0);
    readonly Color trueColor = new Color(1, 1, 1, 1);
    #endregion

    #region 对话开始点击完成的标志，需要点击了才可进入下一段，否则等待点击
    private bool isClickFlag = false;

    /// <summary>
    /// 设置为点击完成的标志
    /// </summary>
    public bool IsClickFlag
    {
        get
        {
            // The getter consumes the flag. After one set, only the first read returns true, so
            // each click is handled by one reader only, however many read it in the same frame.
            if (isClickFlag)
            {
                isClickFlag = false;
                return true;
            }
            return false;
        }

        set
        {
            this.isClickFlag = value;
        }
    }

    /// <summary>
    /// 表示手是否正在显示
    /// </summary>
    public bool handIsShow = false;

    /// <summary>
    /// 显示手
    /// </summary>
    public void ShowHand()
    {
        // handIsShow mirrors the TeachHand object's active state; ShowHand and HideHand are the
        // only methods shown that change it.
        TeachHand.SetActive(true);
        handIsShow = true;
    }

    /// <summary>
    /// 隐藏手，并且将点击对话继续标志设置为true
    /// </summary>
    public void HideHand()
    {
        // Raising the flag here is what lets a waiting driver move on when the hand is dismissed.
        IsClickFlag = true;
        TeachHand.SetActive(false);
        handIsShow = false;
    }
    #endregion

    #region 一些功能函数
    /// <summary>
    /// 将对话整合为一个对象放入到会话队列中
    /// </summary>
    public void EnQueueConversition(ConversitionItem Conversition)
    {
        // Replaces the current conversation outright, so any sentences of the old one not yet
        // shown are dropped.
        conversitionItem = Conversition;
    }

    /// <summary>
    ///  将对话整合为一个对象放入到会话队列中。如果没有传入句子，则实际上是无效的
    /// </summary>
    /// <param name="isShowResultBtn">是否显示对话结果按钮</param>
    /// <param name="dlg_Result">委托函数：对话结果</param>
    /// <param name="dialoginfo">（参数列表）对话角色信息</param>
    public void EnQueueConversition(bool isShowResultBtn = false, Dlg_ResultConversition dlg_Result = null, params DialogRoleInfo[] dialoginfo)
    {
        // Likewise replaces the current conversation, with one built from the given flag, callback
        // and role list.
        conversitionItem = new ConversitionItem(isShowResultBtn, dlg_Result, dialoginfo);

    }
    /// <summary>
    /// 让对话框的背景界面生效
    /// </summary>
    public void BackGroundOn()
    {
        // Only the background alpha changes; the dialog object itself stays active.
        BackGround.color = trueColor;
    }

    /// <summary>
    /// 让对话框的背景界面失效
    /// </summary>
    public void BackGroundOff()
    {
        BackGround.color = transparentColor;
    }

    /// <summary>
    /// 将带出一个新的句子出队
    /// </summary>
    public SentenceItem DeQueueConversition()
    {
        // On an empty queue this returns null and also leaves nowSentence null.
        nowSentence = null;
        if (conversitionItem.queueSentence.Count > 0)
        {
            nowSentence = conversitionItem.queueSentence.Dequeue();
        }
        return nowSentence;
    }

    /// <summary>
    /// 为当前的Image和名字加载各自的数据
    /// </summary>
    /// <param name="sentenceItem"></param>
    public void LoadSentenceInfo(SentenceItem sentenceItem)
    {
        // An even posFlag uses the left panel and an odd one the right; e.g. 0 and 2 go left and 1
        // goes right. A negative odd value gives -1 here and also goes right.
        if (sentenceItem.posFlag % 2 == 0)
        {
            panelLeft.SetActive(true);
            panelRight.SetActive(false);
            rolePicLeft.sprite = sentenceItem.photoImg;
            rolePicNameLeft.text = sentenceItem.name;
        }
        else
        {
            panelLeft.SetActive(false);
            panelRight.SetActive(true);
            rolePicRight.sprite = sentenceItem.photoImg;
            rolePicNameRight.text = sentenceItem.name;
        }
    }

    #endregion

}

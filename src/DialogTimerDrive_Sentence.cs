using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 功能：对话本体的对象，按句驱动对话
/// 说明：需要继承Monobehavior的类
/// </summary>
public class DialogTimerDrive_Sentence : MonoBehaviour
{
    #region 成员变量

    /// <summary>
    /// 被操控的frame
    /// </summary>
    public DialogFrame dialogFrame;

    /// <summary>
    /// 标志位：对话是否已开始
    /// </summary>
    bool isStart;

    /// <summary>
    /// 当前的对话内容
    /// </summary>
    private SentenceItem nowSentence;

    /// <summary>
    /// 对话内容
    /// </summary>
    public Text content;

    #endregion

    #region 对话初始化和开启
    /// <summary>
    /// 对话初始化
    /// </summary>
    public void Init(DialogFrame _dialogFrame)
    {
        dialogFrame = _dialogFrame;
        content = _dialogFrame.getTextComponent();
    }

    /// <summary>
    /// 对话开始
    /// </summary>
    public void DialogStart()
    {
        // A click left over from the last dialog's end must not skip the first sentence.
        dialogFrame.IsClickFlag = false;
        DialogNext();
    }
    #endregion

    #region 对话操作
    /// <summary>
    /// 重置文本组建为空串
    /// </summary>
    private void ResetContentIsEmpty()
    {
        content.text = string.Empty;
    }

    /// <summary>
    /// 下一句对话
    /// </summary>
    /// <returns></returns>
    public bool DialogNext()
    {
        if (dialogFrame.conversitionItem.queueSentence.Count == 0)
        {
            return false;
        }
        ResetContentIsEmpty();
        // isStart set here lets Update advance on later clicks.
        isStart = true;
        // Whole sentences are shown at once in this mode, so the frame is told it is not letter by
        // letter.
        dialogFrame.IsWordOneByOne = false;

        nowSentence = dialogFrame.DeQueueConversition();

        // The avatar side is set before the text so both change together.
        dialogFrame.LoadSentenceInfo(nowSentence);

        content.text = nowSentence.Sentence;

        // ShowHand only shows the hint; the next HideHand sets the click flag that Update waits
        // for.
        dialogFrame.ShowHand();
        return true;
    }

    /// <summary>
    /// 结束会话
    /// 将标志设置为结束
    /// </summary>
    public void DialogEnd()
    {
        isStart = false;
    }
    #endregion
    
    #region 帧体
    private void Update()
    {
        //每次点击都会跳转下一句
        if (isStart&&dialogFrame.IsClickFlag)
        {
            // A click on the last sentence finds the queue empty, and the dialog ends.
            if (!DialogNext())
            {
                dialogFrame.Func_EndDialog();
                DialogEnd();

                #region 结束对话的委托
                if (dialogFrame.dlg_EndConversition != null)
                {
                    // dlg_EndConversition fires once, when a click finds no sentence left (after
                    // Skip, on the next frame).
                    dialogFrame.dlg_EndConversition();
                } 
                #endregion
            }
        }
    } 
    #endregion
}

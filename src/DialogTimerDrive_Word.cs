/*
 * Types the current sentence of a DialogFrame into its text one character at a time, at about one
 * character per 0.1 s of frame time. Init binds the frame and its text. DialogStart clears any
 * pending click and loads the first sentence. Update appends characters and shows the hand when a
 * sentence is complete and more are queued. On the last sentence it ends the dialog and fires
 * dlg_EndConversition. A click, read through the frame's read-once IsClickFlag, loads the next
 * sentence.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 功能：对话本体的对象，按字计时驱动对话
/// 说明：需要继承Monobehavior的类
/// 注意：此版本没有直接应用上
/// 
/// </summary>
public class DialogTimerDrive_Word : MonoBehaviour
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
    /// 当前的句子序号
    /// </summary>
    private int indexOfNowSentence;

    /// <summary>
    /// 对话内容
    /// </summary>
    public Text content;

    /// <summary>
    /// 对话字间隔时间
    /// </summary>
    private float timerWordInterval = 0.1f;

    /// <summary>
    /// 对话字间隔 时间累计器
    /// </summary>
    private float timerWordAddup = 0.1f;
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
        // With an empty queue DialogNext returns false and Update stays idle.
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

        nowSentence = dialogFrame.DeQueueConversition();
        if (nowSentence != null)
        {
            ResetContentIsEmpty();
            
            isStart = true;
            // Marks the frame as being in typed mode.
            dialogFrame.IsWordOneByOne = true;

            dialogFrame.LoadSentenceInfo(nowSentence);

            indexOfNowSentence = 0;
            // Resetting to 0 makes the first character wait one full interval after the sentence
            // loads.
            timerWordAddup = 0;
        }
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
        if (isStart)
        {
            // Example at 60 fps: the accumulator passes 0.1 after seven frames, so one character
            // appears roughly every 0.117 s.
            timerWordAddup += Time.deltaTime;

            if (timerWordAddup > timerWordInterval && indexOfNowSentence < nowSentence.Sentence.Length)
            {
                content.text += nowSentence.Sentence[indexOfNowSentence++];
                timerWordAddup = 0;
                if (indexOfNowSentence == nowSentence.Sentence.Length)
                {
                    // The queue count is checked once the last character is typed: empty ends the
                    // dialog, otherwise the hand waits for a click.
                    if (dialogFrame.conversitionItem.queueSentence.Count == 0)
                    {
                        dialogFrame.Func_EndDialog();
                        DialogEnd();

                        #region 结束对话的委托
                        if (dialogFrame.dlg_EndConversition != null)
                        {
                            dialogFrame.dlg_EndConversition();
                        } 
                        #endregion
                    }
                    else
                    {
                        dialogFrame.ShowHand();
                    }
                }
            }
            else if (dialogFrame.IsClickFlag && dialogFrame.conversitionItem.queueSentence.Count != 0)
            {
                // The click flag is read before the queue count, so a click is consumed even when
                // nothing is queued. On a frame with no character due, a click before a sentence
                // finishes also loads the next one.
                DialogNext();
            }
        }
    } 
    #endregion
}

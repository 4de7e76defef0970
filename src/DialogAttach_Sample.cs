/*
 * Opens the shared DialogControl, points its end-of-conversation and exit callbacks at this
 * object, then hands it two roles to talk in turn. Here the end of the dialog and the yes/no
 * result are only logged.
 */
using UnityEngine;

/// <summary>
/// 示例中的对话调用者：两个角色轮流说话，按句或按字显示
/// </summary>
public class DialogAttach_Sample : DialogAttach
{
    public bool useSentence = true;

    public override void SelectRandomSentense()
    {
        BeforeDialog();
        DialogControl dialogControl = SingleFrameworkWithPrefab<DialogControl>.Instance;
        dialogControl.dialogOpen();
        // The callbacks are assigned before CallDialog starts the conversation.
        dialogControl.dialogFrame.dlg_EndConversition = AfterDialog;
        dialogControl.dialogFrame.dlg_btnExitOnClick = btnExitOnclick;
        DialogRoleInfo roleA = new DialogRoleInfo(0, RoleName, ImgRole, "你好~|今天的任务完成了吗？|那就出发吧");
        DialogRoleInfo roleB = new DialogRoleInfo(1, "小白", null, "你好！|还没有呢");
        roleB.posFlag = 1;
        dialogControl.CallDialog(useSentence, true, DealResultOfBtnSelect, roleA, roleB);
    }

    public override void AfterDialog()
    {
        Debug.Log("对话结束~~~");
    }

    public override void DealResultOfBtnSelect(bool result)
    {
        Debug.Log("对话结果: " + result);
    }
}

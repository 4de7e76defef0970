/*
 * Singleton hub that holds the dialog frame and two timer drives. Init fills in any missing parts
 * and initializes the frame before the drives, because the drives are given the frame. Each
 * CallDialog queues a conversation on the frame, then starts either the sentence drive or the word
 * drive.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 整合各種對話所需元件的機板
/// </summary>
public class DialogControl : SingleFrameworkWithPrefab<DialogControl> 
{
	#region dialog基礎元件
	public DialogFrame dialogFrame;
	public DialogTimerDrive_Sentence dialogTimerDrive_Sentence;
	public DialogTimerDrive_Word	dialogTimerDrive_Word;
	#endregion
	
	public DialogControl()
	{}
	
	/// <summary>
	/// 初始化對話框與計時驅動元件，若尚未指定則由子物件中尋找
	/// </summary>
	public override void Init()
	{
        // If any one part is unassigned, all three are looked up again by child name, replacing
        // any inspector assignments.
        if (dialogFrame == null 
            || dialogTimerDrive_Sentence == null 
            || dialogTimerDrive_Word == null)
        {
            dialogFrame = transform.Find("DialogFrame").GetComponent<DialogFrame>();
            dialogTimerDrive_Word = transform.Find("TimerDrive_Word").GetComponent<DialogTimerDrive_Word>();
            dialogTimerDrive_Sentence = transform.Find("TimerDrive_Sentence").GetComponent<DialogTimerDrive_Sentence>();
        }

		dialogFrame.Init();
        dialogTimerDrive_Word.Init(dialogFrame);
        dialogTimerDrive_Sentence.Init(dialogFrame);
	}
	
	public void dialogClose()
	{
		// Only the frame's object is toggled here.
		dialogFrame.gameObject.SetActive(false);
	}
	
	public void dialogOpen()
	{
		dialogFrame.gameObject.SetActive(true);
	}
	
	public void CallDialog(ConversitionItem Conversition, bool useSentence)
	{
		dialogFrame.EnQueueConversition(Conversition);
		if (useSentence)
		{
			dialogTimerDrive_Sentence.DialogStart();
		}
		else
		{
			dialogTimerDrive_Word.DialogStart();
		}
	}
	
	public void CallDialog(bool useSentence, bool isShowResultBtn = false, Dlg_ResultConversition dlg_Result = null,params DialogRoleInfo[] roles)
	{
		// Hands the roles and result settings to the frame instead of a prebuilt ConversitionItem.
		dialogFrame.EnQueueConversition(isShowResultBtn, dlg_Result, roles);
		if (useSentence)
		{
			dialogTimerDrive_Sentence.DialogStart();
		}
		else
		{
			dialogTimerDrive_Word.DialogStart();
		}
	}
}

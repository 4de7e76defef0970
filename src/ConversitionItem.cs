/*
 * Merges several roles' queued sentences into one turn-taking queue and holds the dialog's
 * result-button settings. The constructor copies the roles and splits at once, which drains each
 * role's own queue, so each role's posFlag must be set before construction.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System;
using UnityEngine;
public class ConversitionItem
{
	public List<DialogRoleInfo> lstRoles = new List<DialogRoleInfo>();
	public Queue<SentenceItem> queueSentence;
	/// <summary>
	/// 如果要式結果的對話內容，需要實現
	/// </summary>
	public bool? result = null;
	public bool IsShowResultBtn = false;//是否在對話內容結束後，都會出現結束評語的按鈕 ， 滿好用的
	public bool isUseBg;
	public Sprite BgImg;
	public Dlg_ResultConversition _dlg_Result = null;
	
	private int EmptyCounter = 0;
	
	public ConversitionItem(bool isShowResultBtn = false, Dlg_ResultConversition dlg_Result = null, params DialogRoleInfo[] roles)
	{
		lstRoles.Clear();
		for (int i = 0; i < roles.Length; i++)
		{
			lstRoles.Add(roles[i]);
		}
		this.SplitConversition();
		IsShowResultBtn = isShowResultBtn;
		this._dlg_Result = dlg_Result;
	}

	//分配
	//將各角色的對話內容，輪流串成一條總線的對話內容
	public void SplitConversition()
	{
		// Each pass takes one sentence from each non-empty role, in list order: role A with 2
		// lines and role B with 1 give A1, B1, A2. The loop ends after a pass in which every role
		// is empty, so passing no roles gives an empty queue.
		queueSentence = new Queue<SentenceItem>();
		while (true)
		{
			EmptyCounter = 0;
			for (int i = 0; i < lstRoles.Count; i++)
			{
				if (lstRoles[i].isEmpty)
				{
					EmptyCounter += 1;
					continue;
				}
				queueSentence.Enqueue(lstRoles[i].DeQueueContent());
			}
			//如果空的次數等於總人數
			if (EmptyCounter >= lstRoles.Count)
			{
				break;
			}
			
		}
	}
}

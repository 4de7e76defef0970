/*
 * Base for objects that open a dialog, with virtual hooks for subclasses to fill in. BeforeDialog
 * hides a shared set of UI panels. The exit button or leaving the trigger shows those panels again
 * and closes the dialog frame through DialogControl.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class DialogAttach : MonoBehaviour
{
	[HideInInspector]
	static List<GameObject>	lstHidePanel = new List<GameObject>();
	
	public Sprite			ImgRole;
	public string 			btnExit;
	public string 			RoleName = "未命名";
	
	public DialogAttach()
	{}
	
	public virtual void OnTriggerEnter(Collider col)
	{
	}

	public virtual void OnTriggerExit(Collider col)
	{
		// Restores the panels hidden in BeforeDialog, as btnExitOnclick does.
		ShowOrHide(true);
		SingleFrameworkWithPrefab<DialogControl>.Instance.dialogClose();//觸發按鈕
	}
	
	#region 開啟黑幕等等
	/// <summary>
	/// 每次開啟對話之前，會呼叫此方法
	/// </summary>
	public virtual void BeforeDialog()
	{
		// If the first stored panel has been destroyed, for example by a scene load, the list is
		// emptied so it is rebuilt below.
		if(lstHidePanel.Count>0)if(lstHidePanel[0] == null)lstHidePanel.Clear();
			
		if(lstHidePanel.Count==0)
		{
			// A path starting with / is searched from the scene root; if nothing is found, Find
			// returns null and this line throws.
			lstHidePanel.Add(transform.Find("/MainUI/NineCellAdaptCanvas/MainPager/MainPage/Row3").gameObject);
		}
		
		ShowOrHide(false);
	}
	
	public virtual void AfterDialog()
	{}
	
	public void ShowOrHide(bool isShow)
	{
		for(int i =0;i<lstHidePanel.Count;i++)
			lstHidePanel[i].SetActive(isShow);
	}

	/// <summary>
	/// 供對象實現，實現本方法，進行隨機抽取對話內容。
	/// </summary>
	public virtual void SelectRandomSentense()
	{
	}
	#endregion
	
	public virtual void btnExitOnclick()
	{
		ShowOrHide(true);
		SingleFrameworkWithPrefab<DialogControl>.Instance.dialogClose();
	}
	
	#region 針對問答類型的Dlg存取回答內容
	/// <summary>
	/// 選取了“是”“否”選項後，結果會回傳到此
	/// </summary>
	/// <param name="result">回傳結果</param>
	public virtual void DealResultOfBtnSelect(bool result)
	{}
	#endregion
	
	public virtual void ResetDefault()
	{}
}

using UnityEngine;

public class DialogEnums : MonoBehaviour
{
	/// <summary>
	/// 排列每句話下面出現的按鈕(0: 無, 1: 下一句/跳過, 2: 是/否)
	/// </summary>
	public enum ShowButtonType
	{
		/// <summary>
		/// The order matches the values 0, 1 and 2 listed above.
		/// </summary>
		None, NextSkip, YesNo
	}
	
	/// <summary>
	/// 對話類型定義
	/// </summary>
	public enum DialogType
	{
		Daily,
        Task,
        Function
	}
}

/// <summary>
/// 对话结果的委托（是/否）
/// </summary>
public delegate void Dlg_ResultConversition(bool result);

/// <summary>
/// 对话结束的委托
/// </summary>
public delegate void Dlg_EndConversition();

/// <summary>
/// 离开车间按钮的委托
/// </summary>
public delegate void Dlg_BtnExitOnclick();

/// <summary>
/// 协程状态
/// </summary>
public enum CoroutineState
{
    None,
    Over
}

/// <summary>
/// 执行管线的成员：ExecuteOrderNum大的先执行
/// </summary>
public interface IExecOrder
{
    int ExecuteOrderNum { get; }

    void UniteAwake();

    void UniteStart();
}

/// <summary>
/// 关卡已玩次数的操作：读取、加一
/// </summary>
public enum PlayedNumberState
{
    getNumber,
    addOne
}

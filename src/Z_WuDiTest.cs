/// <summary>
/// 测试用：无敌开关，打开后玩家穿过障碍，默认关闭
/// </summary>
public class Z_WuDiTest
{
    public static bool isWuDi = false;
}

/// <summary>
/// 页面ID（HomePager使用0）
/// </summary>
public enum PagerID
{
    LvPagerID = 1,
    OnePagerID,
    SelectLevel
}

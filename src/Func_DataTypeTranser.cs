using System;

/// <summary>
/// 数据类型转换操作
/// </summary>
public class Func_DataTypeTranser
{

    /// <summary>
    /// 将指定字符串（str）转换为32位整数（int）
    /// </summary>
    /// <param name="str"></param>
    /// <param name="isForce"></param>
    /// <returns></returns>
    public static int str_2_int(string str, bool isForce = false)
    {
        // With isForce, null gives 0. Without it, null throws. Both paths throw on non-numeric or
        // out-of-range text and use the current culture.
        return isForce ? Convert.ToInt32(str) : int.Parse(str);
    }
    /// <summary>
    /// 将指定字符串（str）转换为浮点（float）
    /// </summary>
    /// <param name="str"></param>
    /// <param name="isForce"></param>
    /// <returns></returns>
    public static float str_2_float(string str, bool isForce = false)
    {
        // Parsing uses the current culture, so the expected decimal separator depends on the
        // device.
        return isForce ? Convert.ToSingle(str) : float.Parse(str);
    }
    /// <summary>
    /// 将指定字符串（str）转换为双精度（double）
    /// </summary>
    /// <param name="str"></param>
    /// <param name="isForce"></param>
    /// <returns></returns>
    public static double str_2_double(string str, bool isForce = false)
    {
        return isForce ? Convert.ToDouble(str) : double.Parse(str);
    }
    
}

using System;

public class TimeTransform
{
    //时间戳----->时间   和  时间---->时间戳
    //unix时间戳 : 从1970年1月1号到现在的秒

    public enum _TimeType   //时间类型
    {
        Second, //秒
        Minute,
        hour,
        Day,
    }

    /// <summary>
    /// 获取距离1970年差距的的秒,分钟,小时,天,数(double)
    /// </summary>
    /// <param name="timeType"></param>
    /// <returns></returns>
    public static double GetTimeSpanWithTimeNow(_TimeType timeType = _TimeType.Second)
    {
        // Both sides are UTC, so the local offset, then and now, does not enter the difference.
        DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        TimeSpan timeDif = DateTime.UtcNow - unixEpoch;

        switch (timeType)
        {
            case _TimeType.Second:
                return Math.Round(timeDif.TotalSeconds, 0);
            case _TimeType.Minute:
                // Math.Round rounds halves to even, so 150 seconds is 2.5 minutes and returns 2.
                return Math.Round(timeDif.TotalMinutes, 0);
            case _TimeType.hour:
                return Math.Round(timeDif.TotalHours, 0);
            case _TimeType.Day:
                return Math.Round(timeDif.TotalDays, 0);
        }
        return 0;
    }
    /// <summary>
    /// 传入一个秒,分钟,小时,天,数输出时间
    /// </summary>
    /// <param name="timeDif"></param>
    /// <param name="timeType"></param>
    /// <returns></returns>
    public static DateTime GetTimeWithTimeSpan(double timeDif, _TimeType timeType = _TimeType.Second)
    {
        // Returns local time, converted with the offset of the date reached. The unit must match the
        // one used to produce timeDif. Values outside the enum give default(DateTime).
        DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        switch (timeType)
        {
            case _TimeType.Second:
                return unixEpoch.AddSeconds(timeDif).ToLocalTime();
            case _TimeType.Minute:
                return unixEpoch.AddMinutes(timeDif).ToLocalTime();
            case _TimeType.hour:
                return unixEpoch.AddHours(timeDif).ToLocalTime();
            case _TimeType.Day:
                return unixEpoch.AddDays(timeDif).ToLocalTime();
        }
        return default(DateTime);
    }
}

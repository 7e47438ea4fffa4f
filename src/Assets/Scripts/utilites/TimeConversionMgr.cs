using System;
using ZENNETO.StanderMobile.Utilites;

/// <summary>
/// 时间转换：本地时间与 1970 起的秒/毫秒数
/// </summary>
public class TimeConversionMgr : Singleton<TimeConversionMgr>
{
    private static readonly DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

    /// <summary>
    /// 秒
    /// </summary>
    public long DateToTick(DateTime time)
    {
        return (time.Ticks - startTime.Ticks) / TimeSpan.TicksPerSecond;
    }

    /// <summary>
    /// 毫秒
    /// </summary>
    public long DateToTicks(DateTime time)
    {
        return (time.Ticks - startTime.Ticks) / TimeSpan.TicksPerMillisecond;
    }

    /// <summary>
    /// 秒 转 yyyyMMddHHmmss
    /// </summary>
    public string GetDateTimeStr(long seconds)
    {
        return startTime.AddSeconds(seconds).ToString("yyyyMMddHHmmss");
    }

    /// <summary>
    /// 时长(秒) 转 HHmmss
    /// </summary>
    public string GetHHmmssTime(long seconds)
    {
        return (seconds / 3600).ToString("00") + (seconds / 60 % 60).ToString("00") + (seconds % 60).ToString("00");
    }
}

/// <summary>
/// Durations in seconds as text.
/// </summary>
public class DateUtil
{
    /// <summary>
    /// 3725 gives "01:02:05".
    /// </summary>
    public static string FormatHourAndMinAndSec(int seconds)
    {
        return (seconds / 3600).ToString("00") + ":" + (seconds % 3600 / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    /// <summary>
    /// 3725 gives "1小时2分5秒".
    /// </summary>
    public static string FormatHourAndMinAndSecCN(int seconds)
    {
        return seconds / 3600 + "小时" + seconds % 3600 / 60 + "分" + seconds % 60 + "秒";
    }

    /// <summary>
    /// 90060 gives "1天1小时1分".
    /// </summary>
    public static string FormatDayHourAndMin(int seconds)
    {
        return seconds / 86400 + "天" + seconds % 86400 / 3600 + "小时" + seconds % 3600 / 60 + "分";
    }
}

/// <summary>
/// The events of the daily gift panel, whose view is a blank placeholder.
/// </summary>
public class DailyGiftPanel
{
    public const string CDKey = "DailyGiftPanel.CDKey";
    public const string MissionUpdata = "DailyGiftPanel.MissionUpdata";
    public const string UPDATAITEM = "DailyGiftPanel.UPDATAITEM";
}

using System.Collections.Generic;

/// <summary>
/// The player's mail.
/// </summary>
public class MailModel : BaseModel
{
    public const string MAIL_REFRESH = "MailModel.MAIL_REFRESH";

    public int getRewardMailSize()
    {
        return 0;
    }
}

/// <summary>
/// The login panel.
/// </summary>
public class LoginUIContent : KUIContent
{
    public const string SelectItem = "LoginUIContent.SelectItem";

    public void OnServerListRet(KEventArgs args)
    {
    }
}

/// <summary>
/// Battle texts from the fight-log templates.
/// </summary>
public class BattleActionParser
{
    private static BattleActionParser instance;

    public static BattleActionParser GetInstance()
    {
        if (instance == null)
        {
            instance = new BattleActionParser();
        }
        return instance;
    }

    /// <summary>
    /// Template id with its numbered places filled by values.
    /// </summary>
    public string GetFightLogConfigText(int id, params string[] values)
    {
        return HTMLTextParser.FillParams(DataManager.Instance.getFightLog(id), values);
    }
}

/// <summary>
/// Fills the numbered places of a template: "{0}" takes the first value, "{1}" the second.
/// </summary>
public class HTMLTextParser
{
    public static string FillParams(string template, params string[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            template = template.Replace("{" + i + "}", values[i]);
        }
        return template;
    }
}

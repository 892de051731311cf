/// <summary>
/// The confirm, alert and tip panel.
/// </summary>
public class TipPanel : KUIContent
{
    public delegate void OKButtoClickDelegate();
}

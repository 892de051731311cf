/// <summary>
/// A content whose subclasses chain their Awake to this one.
/// </summary>
public class KUIContent : BaseUIContent
{
    public virtual void Awake()
    {
    }
}

/// <summary>
/// A model kept by ModelManager, one instance per class.
/// </summary>
public class BaseModel
{
}

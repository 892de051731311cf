/// <summary>
/// The values an event carries to its listeners.
/// </summary>
public class KEventArgs : Params
{
}

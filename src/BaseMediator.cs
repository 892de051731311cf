using PureMVC.Patterns;

/// <summary>
/// A mediator of one of the game's views.
/// </summary>
public class BaseMediator : Mediator
{
    public BaseMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }
}

/*
 * Listens only for CHANGE_SCENE and passes its Params body to the MainContain view's ChangeScene.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// Switches the main container's tab on "MainContainMediator.CHANGE_SCENE" (Params with "ID").
/// </summary>
public class MainContainMediator : BaseMediator
{
    /// <summary>
    /// The new modifier hides the base NAME; this value is passed to the base constructor as the
    /// mediator's name.
    /// </summary>
    public new const string NAME = "MainContainMediator";
    public const string CHANGE_SCENE = "MainContainMediator.CHANGE_SCENE";

    public MainContainMediator(MainContain view) : base(NAME, view)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string> { CHANGE_SCENE };
    }

    /// <summary>
    /// A body that is not Params arrives as null.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        (m_viewComponent as MainContain).ChangeScene(notification.Body as Params);
    }
}

/*
 * Gives commands short access to the shared managers and to the player's basic info model. Each
 * property fetches its singleton or model on every read, so a command keeps none of them itself.
 */
using PureMVC.Patterns;

/// <summary>
/// A command with the managers and models it usually needs at hand.
/// </summary>
public class BaseCommand : SimpleCommand
{
    protected ModelManager modelManager
    {
        get { return ModelManager.Instance; }
    }

    protected DataManager dataManager
    {
        get { return DataManager.Instance; }
    }

    protected PacketManager packetManager
    {
        get { return PacketManager.getInstance(); }
    }

    protected AssetManager assetManager
    {
        get { return AssetManager.GetInstances(); }
    }

    protected PlayerBasicInfoModel playerInfoModel
    {
        get { return modelManager.GetModel<PlayerBasicInfoModel>(); }
    }

    /// <summary>
    /// Looks up a mediator by name through the facade; the result is untyped, so callers cast it.
    /// </summary>
    protected object RetrieveMediator(string mediatorName)
    {
        return Facade.RetrieveMediator(mediatorName);
    }

    protected string GetLangValue(string key)
    {
        return dataManager.parseLanSymbol(key);
    }
}

using System;
using System.Collections.Generic;

/// <summary>
/// Holds one instance of each model and the dispatcher that models and views talk through.
/// </summary>
public class ModelManager
{
    private static ModelManager instance;

    public KEventDispatcher<string> kDispatcher = new KEventDispatcher<string>();

    private Dictionary<Type, BaseModel> models = new Dictionary<Type, BaseModel>();

    public static ModelManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ModelManager();
            }
            return instance;
        }
    }

    public T GetModel<T>() where T : BaseModel, new()
    {
        BaseModel model;
        if (!models.TryGetValue(typeof(T), out model))
        {
            model = new T();
            models[typeof(T)] = model;
        }
        return (T)model;
    }

    /// <summary>
    /// Drops every model, so that the next use starts from an empty one.
    /// </summary>
    public void ClearModels()
    {
        models.Clear();
    }

    public void AddModelListenner(string type, KEventDispatcher<string>.CallBack callBack)
    {
        kDispatcher.AddEventListener(type, callBack);
    }

    public void RemoveModelListener(string type, KEventDispatcher<string>.CallBack callBack)
    {
        kDispatcher.RemoveEventListener(type, callBack);
    }

    public void Dispach(string type, KEventArgs args = null)
    {
        kDispatcher.Dispach(type, args);
    }
}

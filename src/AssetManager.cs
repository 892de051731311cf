using UnityEngine;

/// <summary>
/// Loads prefabs from Resources.
/// </summary>
public class AssetManager
{
    private static AssetManager instance;

    public static AssetManager GetInstances()
    {
        if (instance == null)
        {
            instance = new AssetManager();
        }
        return instance;
    }

    public T GetAsset<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    /// <summary>
    /// A new copy of the prefab at path on each call; the flag its callers pass changes nothing here.
    /// </summary>
    public GameObject GetGameObject(string path, bool isCache = false)
    {
        return (GameObject)Object.Instantiate(GetAsset<GameObject>(path));
    }
}

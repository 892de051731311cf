// The host's part: scene 0 as Unity would load it, with the objects that carry the client's first scripts.
using UnityEngine;

public static class Scene0
{
    public static void Build()
    {
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        Child(root, "Manager");
        Child(Child(root, "LoginLayer"), "TGameLogin").AddComponent<TGameLogin>();
        Child(root, PhoneSdk.CallbackObject).AddComponent<TGameSDKCallBack>();
        Child(root, "Startup").AddComponent<Startup>();
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }
}

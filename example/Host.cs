// The host's part: typed input standing in for taps, and the UI tree printed with each label's text.
using System;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// A path not starting with "/" is taken below "/UI Root/Manager".
    /// </summary>
    public static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path.StartsWith("/") ? path : "/UI Root/Manager/" + path);
        if (go == null)
        {
            throw new ArgumentException("no active object " + path);
        }
        return go;
    }

    /// <summary>
    /// What a tap does: the object's UIEventListener, UIButton and UIToggle get "OnClick". Like every input, it
    /// comes after the Start of the scripts made before it.
    /// </summary>
    public static void Click(string path)
    {
        Engine.StartNew();
        Find(path).SendMessage("OnClick");
    }

    /// <summary>
    /// Calls a public method of a component of the object, as an NGUI EventDelegate does; text arguments are converted.
    /// </summary>
    public static object Call(string path, string componentAndMethod, params string[] args)
    {
        Engine.StartNew();
        int dot = componentAndMethod.LastIndexOf('.');
        Component component = Find(path).GetComponent(Engine.FindType(componentAndMethod.Substring(0, dot)));
        string name = componentAndMethod.Substring(dot + 1);
        foreach (MethodInfo method in component.GetType().GetMethods())
        {
            ParameterInfo[] parameters = method.GetParameters();
            if (method.Name == name && parameters.Length == args.Length)
            {
                object[] values = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    values[i] = Convert.ChangeType(args[i], parameters[i].ParameterType);
                }
                return method.Invoke(component, values);
            }
        }
        throw new ArgumentException("no method " + componentAndMethod + " with " + args.Length + " arguments");
    }

    public static void Type(string path, string text)
    {
        Engine.StartNew();
        Find(path).GetComponent<UIInput>().value = text;
    }

    /// <summary>
    /// The active objects from root down, one a line, with their scripts and each label's text.
    /// </summary>
    public static string Tree(GameObject root)
    {
        StringBuilder builder = new StringBuilder();
        Print(root, 0, builder);
        return builder.ToString();
    }

    private static void Print(GameObject node, int depth, StringBuilder builder)
    {
        if (!node.activeInHierarchy)
        {
            return;
        }
        builder.Append(' ', depth * 2).Append(node.name);
        foreach (Component component in node.GetComponents<Component>())
        {
            if (!(component is Transform))
            {
                builder.Append(" [").Append(component.GetType().Name).Append(']');
            }
        }
        UILabel label = node.GetComponent<UILabel>();
        if (label != null)
        {
            builder.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        }
        builder.Append('\n');
        foreach (Transform child in node.transform)
        {
            Print(child.gameObject, depth + 1, builder);
        }
    }
}

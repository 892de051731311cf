// NGUI replacement: grids and tables that order their children, scroll views, and NGUITools.AddChild.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Reposition orders the children by onCustomSort, else by name (numbers by value); repositionNow waits for the next frame.</summary>
public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
    public Comparison<Transform> onCustomSort;

    public Transform[] GetChildList()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform)
        {
            children.Add(child);
        }
        return children.ToArray();
    }

    /// <summary>Takes the child out of the grid: it is detached and destroyed.</summary>
    public bool RemoveChild(Transform t)
    {
        if (t.parent != transform)
        {
            return false;
        }
        t.parent = null;
        Destroy(t.gameObject);
        return true;
    }

    public virtual void Reposition()
    {
        repositionNow = false;
        Order(GetChildList(), onCustomSort);
    }

    private void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    private static void Order(Transform[] children, Comparison<Transform> sort)
    {
        Comparison<Transform> byName = delegate(Transform a, Transform b)
        {
            int x, y;
            return int.TryParse(a.name, out x) && int.TryParse(b.name, out y) ? x.CompareTo(y) : string.CompareOrdinal(a.name, b.name);
        };
        Comparison<Transform> comparison = sort ?? byName;
        List<Transform> sorted = new List<Transform>(children);
        for (int i = 1; i < sorted.Count; i++)
        {
            Transform item = sorted[i];
            int j = i - 1;
            while (j >= 0 && comparison(sorted[j], item) > 0)
            {
                sorted[j + 1] = sorted[j];
                j--;
            }
            sorted[j + 1] = item;
        }
        for (int i = 0; i < sorted.Count; i++)
        {
            sorted[i].SetSiblingIndex(i);
        }
    }
}

public class UITable : UIGrid
{
}

public class UIScrollView : MonoBehaviour
{
    public UIScrollBar verticalScrollBar;
    public bool shouldMove;

    public void ResetPosition()
    {
    }
}

public static class NGUITools
{
    /// <summary>A copy of the prefab as the last child of parent.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }
}

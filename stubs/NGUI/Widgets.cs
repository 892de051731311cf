// NGUI replacement: widgets that keep what is set (labels, sprites, panels, sliders, inputs, the UI root).
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] private int mDepth;
    [SerializeField] private Color mColor = Color.white;
    public int height = 100;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }
}

public class UILabel : UIWidget
{
    [SerializeField] private string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }
}

public class UISprite : UIWidget
{
    [SerializeField] private string mSpriteName = string.Empty;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] private int mDepth;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] private float mValue;

    public float value
    {
        get { return mValue; }
        // Unlike NGUI, which clamps the value to 0..1 and fires onChange, this only stores the
        // value.
        set { mValue = value; }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
}

public class UIInput : MonoBehaviour
{
    [SerializeField] private string mValue = string.Empty;

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? string.Empty; }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }
}

/// <summary>Every UI root in the scene, in the order they woke.</summary>
public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    private void Awake()
    {
        // Roots are listed from Awake to OnDestroy, unlike NGUI's OnEnable/OnDisable, so a
        // disabled root stays listed.
        list.Add(this);
    }

    private void OnDestroy()
    {
        list.Remove(this);
    }
}

using UnityEngine;

/// <summary>
/// The confirm, alert and tip panel: a title, a text, OK and, for a confirmation, cancel.
/// OK closes the panel and runs the "onOKButtonClick" delegate of its Params.
/// </summary>
public class TipPanel : KUIContent
{
    public delegate void OKButtoClickDelegate();

    private UILabel title;
    private UILabel text;
    private GameObject cancelButton;
    private OKButtoClickDelegate onOKButtonClick;

    public override void Awake()
    {
        base.Awake();
        title = transform.Find("Title").GetComponent<UILabel>();
        text = transform.Find("Text").GetComponent<UILabel>();
        cancelButton = transform.Find("CancelButton").gameObject;
    }

    public override void show(Params param)
    {
        title.text = param.Get("title") as string ?? GetLangValue("@HintTitle");
        text.text = param.Get("text") as string;
        onOKButtonClick = param.Get("onOKButtonClick") as OKButtoClickDelegate;
        cancelButton.SetActive(param.ExistKey("confirm"));
    }

    public void OnOKClick()
    {
        ClosePop();
        if (onOKButtonClick != null)
        {
            onOKButtonClick();
        }
    }

    public void OnCancelClick()
    {
        ClosePop();
    }
}

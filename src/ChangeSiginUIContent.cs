using UnityEngine;


/// <summary>
/// Popup for editing the signature; submitting sends the text and closes at once without waiting
/// for a reply.
/// </summary>
public class ChangeSiginUIContent : KUIContent
{
	private UIInput input;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		base.Awake ();

		input = transform.Find ("txt/Input").GetComponent<UIInput> ();
	}

	/// <summary>
	/// Show this instance.
	/// </summary>
	public override void show ()
	{
      
	}

	/// <summary>
	/// Hide this instance.
	/// </summary>
	public override void hide ()
	{
		
	}

	/// <summary>
	/// 输入框 创建签名.
	/// </summary>
	public  void oninputSubmit()
	{
		Player.HPChangeSignature msg = new Player.HPChangeSignature ();
        msg.signature = input.value;
		// Opcode 6011 carries the change-signature request; the input text is sent as it is typed.
		PacketManager.getInstance ().sendProto (6011, msg);

		onClose ();
	}
	
	/// <summary>
	/// Ons the close.
	/// </summary>
	public void onClose ()
	{
		UIManager.Instance.HidePop (gameObject, true);
	}
}
